/*
 * Creates a template crawler for an index and root item; its signature matches that of
 * ITemplateItemCrawlerFactory.
 */
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public interface IItemsWithLayoutCrawlerFactory
  {
    ITemplateItemCrawler Create(ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter);
  }
}
