// Stand-in for the host's ConvertPageEventDataToEventBase: the convertToXConnectEvent step that turns the page events a subclass claims into its events.
using Sitecore.Analytics.Model;
using Sitecore.XConnect;

namespace Sitecore.Analytics.XConnect.DataAccess.Pipelines.ConvertToXConnectEventPipeline
{
  public abstract class ConvertPageEventDataToEventBase
  {
    /// <summary>Leaves an event already converted by an earlier step; else converts when the subclass claims the page event.</summary>
    public virtual void Process(ConvertToXConnectEventPipelineArgs args)
    {
      if (args.XConnectEvent == null && args.TrackingEvent != null && CanProcessPageEventData(args.TrackingEvent))
      {
        args.XConnectEvent = CreateEvent(args.TrackingEvent);
      }
    }

    protected abstract bool CanProcessPageEventData(PageEventData pageEventData);

    protected abstract Event CreateEvent(PageEventData pageEventData);
  }
}
