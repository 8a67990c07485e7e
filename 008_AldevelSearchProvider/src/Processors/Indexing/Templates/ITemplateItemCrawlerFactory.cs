/*
 * Creates a template crawler for a search index and root item, with optional inbound filtering.
 */
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public interface ITemplateItemCrawlerFactory
  {
    ITemplateItemCrawler Create(ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter);
  }
}
