/*
 * Creates an aggregate crawler for a target index and root item, with inbound filtering turned on
 * or off.
 */
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing
{
  public interface IAggregateItemCrawlerFactory
  {
    IAggregateItemCrawler Create(ISearchIndex p_TargetSearchIndex, IItem p_RootItem, bool p_EnableInboundFilter);
  }
}
