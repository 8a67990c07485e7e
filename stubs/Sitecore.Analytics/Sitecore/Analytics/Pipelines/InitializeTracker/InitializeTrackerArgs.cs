// Stand-in for the host's InitializeTrackerArgs: the session whose tracking starts, handed to the initializeTracker pipeline.
using Sitecore.Analytics.Tracking;
using Sitecore.Pipelines;

namespace Sitecore.Analytics.Pipelines.InitializeTracker
{
  public class InitializeTrackerArgs : PipelineArgs
  {
    public Session Session { get; set; }
  }
}
