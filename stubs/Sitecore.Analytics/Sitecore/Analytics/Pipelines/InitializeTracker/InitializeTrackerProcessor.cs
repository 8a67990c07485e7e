// Stand-in for the host's InitializeTrackerProcessor: the base of the initializeTracker pipeline's processors.
namespace Sitecore.Analytics.Pipelines.InitializeTracker
{
  public abstract class InitializeTrackerProcessor
  {
    public abstract void Process(InitializeTrackerArgs args);
  }
}
