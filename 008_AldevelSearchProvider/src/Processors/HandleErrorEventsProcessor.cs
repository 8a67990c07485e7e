using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// Converts error custom click events to Sitecore page events.
    /// </summary>
    public class HandleErrorEventsProcessor : HandleCustomEventProcessor
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Handles the custom event.
        /// </summary>
        /// <param name="p_Args">
        /// <para>The pipeline args.</para> 
        /// <para>This parameter does not accept null values.</para>
        /// </param>
        /// <param name="p_CustomEvent">
        /// <para>The custom event.</para> 
        /// <para>This parameter does not accept null values.</para>
        /// </param>
        protected override void HandleCustomEvent(AldevelAnalyticsPipelineArgs p_Args, CustomEvent p_CustomEvent)
        {
            s_Logger.TraceEntering("HandleCustomEvent");

            Precondition.NotNull(p_Args, () => p_Args);
            Precondition.NotNull(p_CustomEvent, () => p_CustomEvent);

            // The page event is looked up from the action cause before the action type is checked,
            // so it is evaluated even for non-error events.
            AnalyticsPageEvent analyticsPageEvent = p_CustomEvent.ActionCause.GetPageEvent();

            // Only events whose action type is exactly "errors" (case-sensitive) set EventData;
            // other events leave the args unchanged for later processors.
            if (p_CustomEvent.ActionType == "errors")
            {
                // The action cause doubles as the data key, so error events are grouped by cause.
                p_Args.EventData = new PageEventData(analyticsPageEvent.GetSitecorePageEventName())
                                       {
                                           DataKey = p_CustomEvent.ActionCause, 
                                           ItemId = p_CustomEvent.SitecoreItemId
                                       };
            }

            s_Logger.TraceExiting("HandleCustomEvent");
        }
    }
}
