/*
 * Wraps the indexable to reach its item, then keeps only the Aldevel indexes of the content search
 * manager before asking their crawlers. The order of the configured indexes decides which index
 * wins when several take the item.
 */
using System.Linq;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.Processors
{
  public partial class FetchAldevelIndexOnly
  {
    /// <summary>
    /// The first Aldevel index whose crawlers take the item; null when none does.
    /// </summary>
    private string GetAldevelContextIndex(IIndexable p_Indexable, GetContextIndexArgs p_Args)
    {
      // A null indexable, or one that yields no item, returns null before any index is tested.
      IItem item = p_Indexable == null ? null : new IndexableWrapper(p_Indexable).Item;
      if (item == null)
      {
        return null;
      }

      ISearchIndex index = m_ContentSearchManager.Indexes
        .Where(m_FetchIndexUtilities.IsAldevelSearchIndex)
        .FirstOrDefault(searchIndex => ((IProviderIndex) searchIndex).ShouldCrawlItem(item));

      return index == null ? null : index.Name;
    }
  }
}
