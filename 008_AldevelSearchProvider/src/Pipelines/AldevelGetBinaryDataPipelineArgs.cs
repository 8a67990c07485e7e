/*
 * Wraps each indexable item handed to the binary data pipeline in an
 * IndexableItemBinaryDataFacade, so processors work on the facades rather than on the items
 * themselves.
 */
namespace Aldevel.SearchProvider.Pipelines
{
  using System.Collections.Generic;
  using System.Linq;
  using AbstractLayer.RepositoryItem;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Pipelines;
  using Aldevel.SearchProvider.Processors.FetchPageContent;

  public class AldevelGetBinaryDataPipelineArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelGetBinaryData";

    public sealed override string PipelineName { get; protected set; }
    public sealed override bool IsValid { get; set; }
    public IReadOnlyList<IndexableItemBinaryDataFacade> Items { get; private set; }

    public AldevelGetBinaryDataPipelineArgs(IEnumerable<AldevelIndexableItem> p_AldevelIndexableItems)
    {
      Precondition.NotNull(p_AldevelIndexableItems, () => p_AldevelIndexableItems);
      // ToList runs the projection once here, so every processor sees the same facade instances;
      // an empty input gives an empty list.
      this.Items = p_AldevelIndexableItems.Select(indexable => new IndexableItemBinaryDataFacade(indexable)).ToList();
      this.PipelineName = PIPELINE_NAME;
      this.IsValid = true;
    }
  }
}
