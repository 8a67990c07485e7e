/*
 * Crawler bound to an index name and a root item; CrawlItems passes each visited item to the
 * delegate along with a flag saying whether it is included.
 */
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing
{
  public delegate void CrawlingItemDelegate(IItem p_Item, bool p_IsIncluded);

  public interface IAggregateItemCrawler
  {
    string IndexName { get; }
    IItem RootItem { get; }

    void CrawlItems(CrawlingItemDelegate p_CrawlingItemDelegate);
  }
}
