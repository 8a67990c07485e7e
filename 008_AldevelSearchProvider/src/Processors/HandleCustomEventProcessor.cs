/*
 * Filters pipeline analytics data down to custom events and passes only those to the subclass's
 * handler. Any other kind of data passes through unchanged.
 */
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.SearchProvider.Processors
{
	public abstract class HandleCustomEventProcessor : IProcessor<AldevelAnalyticsPipelineArgs>
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public virtual void Process(AldevelAnalyticsPipelineArgs p_Args)
	    {
			s_Logger.TraceEntering("Process");
			Precondition.NotNull(p_Args, () => p_Args);

			// When the cast fails, customEvent is null and the handler is skipped, so subclasses
			// never receive a null event.
			CustomEvent customEvent = p_Args.AnalyticsData as CustomEvent;
			if (customEvent != null)
			{
				HandleCustomEvent(p_Args, customEvent);
			}
			s_Logger.TraceExiting("Process");
		}

		/// <summary>
		/// Called only with a non-null custom event taken from the args.
		/// </summary>
		protected abstract void HandleCustomEvent(AldevelAnalyticsPipelineArgs p_Args, CustomEvent p_CustomEvent);
    }
}
