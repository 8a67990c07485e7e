/*
 * Bundles what the analytics pipeline processors share for one analytics event: the event itself,
 * the tracker, and settable slots for page event data, a field name translator and an ignore flag.
 * The constructor rejects a null event or tracker, then fixes the pipeline name and marks the args
 * valid.
 */
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Pipelines
{
  public class AldevelAnalyticsPipelineArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelAnalyticsPipeline";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Settable only inside this class, so the event stays the one given to the constructor.
    /// </summary>
    public AnalyticsEvent AnalyticsData { get; private set; }

    public PageEventData EventData { get; set; }

    public IEventTracker EventTracker { get; set; }

    public IFieldNameTranslator FieldNameTranslator { get; set; }

    /// <summary>
    /// Processors can set this to true; it starts false.
    /// </summary>
    public bool IgnoreEvent { get; set; }

    public sealed override string PipelineName { get; protected set; }

    public sealed override bool IsValid { get; set; }

    public AldevelAnalyticsPipelineArgs(AnalyticsEvent p_AnalyticsData, IEventTracker p_EventTracker)
    {
      s_Logger.TraceEntering(nameof(AldevelAnalyticsPipelineArgs));
      
      Precondition.NotNull(p_AnalyticsData, () => p_AnalyticsData);
      Precondition.NotNull(p_EventTracker, () => p_EventTracker);
      
      this.AnalyticsData = p_AnalyticsData;
      this.EventTracker = p_EventTracker;
      this.PipelineName = PIPELINE_NAME;
      this.IsValid = true;

      s_Logger.TraceExiting(nameof(AldevelAnalyticsPipelineArgs));
    }
  }
}
