/*
 * Turns a custom click event into facet-search page event data on the pipeline args. Only events
 * whose action cause maps to the facet-search page event are converted. The facet id is translated
 * to the Sitecore field format when a field name translator is present and the id starts with '@'.
 * Any other event leaves the args unchanged.
 */
using System.Globalization;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// Converts facet custom clickEvent to Sitecore page events.
    /// </summary>
    public class HandleFacetSearchEventsProcessor : HandleCustomEventProcessor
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

            AnalyticsPageEvent analyticsPageEvent = p_CustomEvent.ActionCause.GetPageEvent();
            // For every other page event, p_Args.EventData is not assigned here.
            if (analyticsPageEvent == AnalyticsPageEvent.FacetSearch)
            {
                var customEvent = new FacetEvent(p_CustomEvent, analyticsPageEvent);
                // Translation needs both conditions: with a translator set, an id such as
                // "@myfield" goes through TranslateToSitecoreFormat, while "myfield" is used as
                // is; without a translator, even "@myfield" is kept unchanged.
                string sitecoreFacetName = p_Args.FieldNameTranslator != null && 
                                            customEvent.FacetId.StartsWith('@'.ToString(CultureInfo.InvariantCulture))
                                             ? p_Args.FieldNameTranslator.TranslateToSitecoreFormat(customEvent.FacetId)
                                             : customEvent.FacetId;

                // Data holds the facet name (translated or not), DataKey the raw action cause, and
                // Text the search interface.
                p_Args.EventData = new PageEventData(analyticsPageEvent.GetSitecorePageEventName())
                                       {
                                           Data = sitecoreFacetName,
                                           DataKey = p_CustomEvent.ActionCause,
                                           ItemId = p_CustomEvent.SitecoreItemId,
                                           Text = p_CustomEvent.SearchInterface
                                       };
            }

            s_Logger.TraceExiting("HandleCustomEvent");
        }
    }
}
