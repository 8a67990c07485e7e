/*
 * Collects a root item's subtree by querying a source search index instead of walking the
 * database, then reports each found item to the delegate with the crawl flag always true. Hits
 * whose path list contains the root ID are kept, and branch templates and branch template folders
 * are dropped. Each hit is loaded from the root item's database in the language recorded in the
 * hit's URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Utilities;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.ContentSearch.Security;

namespace Aldevel.SearchProvider.Processors.Indexing
{
  public class SearchAggregateItemCrawler : IAggregateItemCrawler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISearchIndex m_SourceIndex;
    private readonly ISearchIndex m_DestinationIndex;

    public string IndexName { get { return m_DestinationIndex.Name; } }
    public IItem RootItem { get; private set; }

    #region Constructor

    internal SearchAggregateItemCrawler(ISearchIndex p_SourceIndex, ISearchIndex p_DestinationIndex, IItem p_RootItem)
    {
      Precondition.NotNull(p_SourceIndex, () => p_SourceIndex);
      Precondition.NotNull(p_DestinationIndex, () => p_DestinationIndex);
      Precondition.NotNull(p_RootItem, () => p_RootItem);

      m_SourceIndex = p_SourceIndex;
      m_DestinationIndex = p_DestinationIndex;
      this.RootItem = p_RootItem;
    }

    #endregion

    /// <inheritdoc />
    public void CrawlItems(CrawlingItemDelegate p_CrawlingItemDelegate)
    {
      Precondition.NotNull(p_CrawlingItemDelegate, () => p_CrawlingItemDelegate);

      // Security checks are disabled, so hits are not limited by the current user's read access.
      using (IProviderSearchContext searchContext = m_SourceIndex.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck))
      {
        IQueryable<SearchResultItem> queryable = searchContext.GetQueryable<SearchResultItem>()
          .Where(item => item.Paths.Contains(this.RootItem.ID))
          .Where(item => item.TemplateId != TemplateIDs.BranchTemplate && item.TemplateId != TemplateIDs.BranchTemplateFolder);
        // Count runs as its own query; with zero hits nothing else is fetched and the delegate is
        // never called.
        int total = queryable.Count();

        s_Logger.Debug("{0} children found for item \"{1}\" in index \"{2}\".", total, this.RootItem.Uri, m_SourceIndex.Name);

        if (total > 0)
        {
          // Takes the counted total so the query asks for every matching hit.
          IQueryable<SearchResultItem> searchResultItems = queryable.Take(total);

          List<IItem> items = new List<IItem>();

          foreach (SearchResultItem searchResultItem in searchResultItems)
          {
            IItem item = this.RootItem.Database.GetItem(searchResultItem.Uri.ItemID.ToString(), searchResultItem.Uri.Language);
            items.Add(item);
          }

          // All items are loaded before the first delegate call, so delegate work never runs while
          // search results are still being enumerated.
          foreach (IItem item in items)
          {
            p_CrawlingItemDelegate(item, true);
          }
        }
      }
    }
  }
}
