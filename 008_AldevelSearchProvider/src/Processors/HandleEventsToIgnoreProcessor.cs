using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;
using Aldevel.Analytics.Events;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// Handles the events to ignore.
    /// </summary>
    public class HandleEventsToIgnoreProcessor : HandleCustomEventProcessor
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
            
            // Only the exact, case-sensitive action type "noResults" is flagged; this processor
            // never clears IgnoreEvent, so a flag set earlier stays set.
            if (p_CustomEvent.ActionType == "noResults")
            {
                p_Args.IgnoreEvent = true;
            }

            s_Logger.TraceExiting("HandleCustomEvent");
        }
    }
}
