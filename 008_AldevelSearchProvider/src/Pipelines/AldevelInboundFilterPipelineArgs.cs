/*
 * Carries one indexable and its target search index through the inbound filter pipeline, where
 * processors record their verdict in IsExcluded and ForceDeleteItem. The constructor requires both
 * inputs, starts with the item not excluded and marks the args valid.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Pipelines
{
  public class AldevelInboundFilterPipelineArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelInboundFilterPipeline";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public sealed override string PipelineName { get; protected set; }

    public sealed override bool IsValid { get; set; }

    public ISearchIndex Index { get; private set; }

    public bool IsExcluded { get; set; }

    /// <summary>
    /// Kept in CustomData under the "ForceDeleteItem" key instead of a field, so it lives alongside
    /// the other custom data on the args.
    /// </summary>
    public bool ForceDeleteItem
    {
      get
      {
        // Reads false unless the stored value is a bool true, so a null or non-bool entry counts
        // as false.
        return CustomData["ForceDeleteItem"] is bool &&
               (bool)CustomData["ForceDeleteItem"];
      }
      set
      {
        CustomData["ForceDeleteItem"] = value;
      }
    }

    public IIndexableWrapper IndexableToIndex { get; private set; }

    public AldevelInboundFilterPipelineArgs(IIndexableWrapper p_Indexable, ISearchIndex p_SearchIndex)
    {
      s_Logger.TraceEntering(nameof(AldevelInboundFilterPipelineArgs));

      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);

      this.IndexableToIndex = p_Indexable;
      this.Index = p_SearchIndex;
      this.IsExcluded = false;
      this.PipelineName = PIPELINE_NAME;
      this.IsValid = true;

      s_Logger.TraceExiting(nameof(AldevelInboundFilterPipelineArgs));
    }
  }
}
