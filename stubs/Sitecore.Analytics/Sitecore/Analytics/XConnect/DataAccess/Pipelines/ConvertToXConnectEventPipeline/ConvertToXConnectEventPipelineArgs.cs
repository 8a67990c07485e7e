// Stand-in for the host's ConvertToXConnectEventPipelineArgs: a tracked page event in, the xConnect event its converter made out.
using Sitecore.Analytics.Model;
using Sitecore.Pipelines;
using Sitecore.XConnect;

namespace Sitecore.Analytics.XConnect.DataAccess.Pipelines.ConvertToXConnectEventPipeline
{
  public class ConvertToXConnectEventPipelineArgs : PipelineArgs
  {
    public ConvertToXConnectEventPipelineArgs(PageEventData trackingEvent)
    {
      TrackingEvent = trackingEvent;
    }

    public PageEventData TrackingEvent { get; }

    public Event XConnectEvent { get; set; }
  }
}
