/*
 * Pipeline processor that hands the args' event data to their event tracker, but only when
 * IsEventValid passes every check.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.SearchProvider.Processors
{
  /// <summary>
  /// Default processor for the Sitecore analytics pipeline that is registered.
  /// </summary>
  public class TrackAnalyticsEventProcessor : IProcessor<AldevelAnalyticsPipelineArgs>
  {
    /// <inheritdoc />
    public virtual void Process(AldevelAnalyticsPipelineArgs p_Args)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotNull(p_Args, () => p_Args);
      // The tracker is required up front because IsEventValid reads its IsActive flag.
      Precondition.NotNull(p_Args.EventTracker, () => p_Args.EventTracker);

      if (this.IsEventValid(p_Args))
      {
        p_Args.EventTracker.Track(p_Args.EventData);
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
    }

    /// <summary>
    /// Checks run in a fixed order and the first failing one decides, so at most one message is
    /// logged, and an ignored event is skipped silently. EventData is tested for null before
    /// IsValid because the IsValid warning reads EventData.Name.
    /// </summary>
    private bool IsEventValid(AldevelAnalyticsPipelineArgs p_Args)
    {
      bool isValid = true;

      if (p_Args.IgnoreEvent)
      {
        isValid = false;
      }
      else if (!p_Args.EventTracker.IsActive)
      {
        s_Logger.Debug("Sitecore analytics tracking is disabled. The current events will not be registered in Sitecore's analytics database.");
        isValid = false;
      }
      else if (p_Args.EventData == null)
      {
        s_Logger.Warn("Tracking of an analytics event skipped, because the event wasn't handled by any previous processors.");
        isValid = false;
      }
      else if (!p_Args.IsValid)
      {
        s_Logger.Warn("Tracking of the analytics event \"{0}\" skipped, because the event was marked as invalid during the execution of a processor.", p_Args.EventData.Name);
        isValid = false;
      }

      return isValid;
    }

    /// <summary>
    /// Declared after the methods but initialised as a static field before its first use in
    /// Process.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
