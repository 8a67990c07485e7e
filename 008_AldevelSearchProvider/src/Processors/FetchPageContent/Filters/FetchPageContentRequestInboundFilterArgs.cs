/*
 * Args for the inbound filters that decide whether an item's page content is fetched; the decision
 * is held as the pipeline's aborted state.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.Filters
{
  public class FetchPageContentRequestInboundFilterArgs : PipelineArgs
  {
    public IReadOnlyAldevelIndexableItem Item { get; private set; }
    /// <summary>
    /// Setting false aborts the pipeline; setting true does nothing, so once aborted the item stays
    /// rejected.
    /// </summary>
    public bool ShouldProcessItem
    {
      get
      {
        return !this.Aborted;
      }

      set
      {
        if (!value)
        {
          this.AbortPipeline();
        }
      }
    }

    public FetchPageContentRequestInboundFilterArgs(IReadOnlyAldevelIndexableItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      this.Item = p_Item;
    }
  }
}
