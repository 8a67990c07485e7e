/*
 * Turns a custom click event into pager page event data on the pipeline args. Only events whose
 * action cause maps to the pager page event are converted. When the event's custom metadata has a
 * "pagerNumber" entry, that number is appended to the data key and also becomes the event data.
 * Any other event leaves the args unchanged.
 */
using Aldevel.Analytics.Events;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// Converts pager custom click events to Sitecore page events.
    /// </summary>
    public class HandlePagerEventsProcessor : HandleCustomEventProcessor
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key read from the event's custom metadata to get the page number.
        /// </summary>
        public const string PAGER_NUMBER_METADATA = "pagerNumber";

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

            AnalyticsPageEvent analyticsPageEvent = p_CustomEvent.ActionCause.GetPageEvent();
            if (analyticsPageEvent == AnalyticsPageEvent.Pager)
            {
                // Starts at 0, so with no metadata the DataKey stays the bare action cause and
                // Data is empty.
                int pagerNumber = 0;
                string pagerDataKey = p_CustomEvent.ActionCause;
                if (p_CustomEvent.CustomMetadatas != null && 
                    p_CustomEvent.CustomMetadatas.TryGetValue(PAGER_NUMBER_METADATA, out pagerNumber))
                {
                    // For example, the action cause "pagerNext" with pagerNumber 3 gives the
                    // DataKey "pagerNext/3".
                    pagerDataKey = "{0}/{1}".FormatWithInvariantCulture(pagerDataKey, pagerNumber);
                }

                // Data gets the number only when it is above 0. A stored 0 still adds the suffix:
                // "pagerNext" becomes DataKey "pagerNext/0", but Data is "".
                p_Args.EventData = new PageEventData(analyticsPageEvent.GetSitecorePageEventName())
                                       {
                                           Data = pagerNumber > 0 ? "{0}".FormatWithInvariantCulture(pagerNumber) : "",
                                           DataKey = pagerDataKey,
                                           ItemId = p_CustomEvent.SitecoreItemId,
                                           Text = p_CustomEvent.SearchInterface
                                       };
            }

            s_Logger.TraceExiting("HandleCustomEvent");
        }
    }
}
