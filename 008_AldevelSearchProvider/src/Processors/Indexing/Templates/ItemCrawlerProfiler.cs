/*
 * Wraps the callback of a crawl to count crawled and included items and to time the crawl. It logs
 * a debug line at construction and a summary on disposal. Construction starts the timer, so the
 * crawl is enclosed in a using block with OnItemCrawled passed as its callback, as the template
 * crawler does.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.Data;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public class ItemCrawlerProfiler : IDisposable
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly Stopwatch m_Duration = null;
    private readonly string m_RootItemUri = null;
    private readonly CrawlingItemDelegate m_InnerCrawlingItemDelegate = null;
    private int m_NbTotalItems = 0;
    private int m_NbIncludedItems = 0;

    public ItemCrawlerProfiler(string p_RootItemUri, CrawlingItemDelegate p_InnerCrawlingItemDelegate)
    {
      Precondition.NotEmpty(p_RootItemUri, () => p_RootItemUri);
      Precondition.NotNull(p_InnerCrawlingItemDelegate, () => p_InnerCrawlingItemDelegate);

      m_RootItemUri = p_RootItemUri;
      m_InnerCrawlingItemDelegate = p_InnerCrawlingItemDelegate;

      m_Duration = new Stopwatch();
      m_NbTotalItems = 0;
      m_NbIncludedItems = 0;

      s_Logger.Debug("Starting template crawling for item: {0}", m_RootItemUri);
      m_Duration.Start();
    }

    public void Dispose()
    {
      // The stopwatch is read here without being stopped, so the reported duration runs from
      // construction to disposal.
      s_Logger.Debug("Ended template crawling for item: {0}. Total Items: {1} Included Items: {2}. Duration: {3}.", m_RootItemUri, m_NbTotalItems, m_NbIncludedItems, m_Duration.Elapsed);
    }

    public void OnItemCrawled(IItem p_Item, bool p_IsIncluded)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // Counts are updated before forwarding, so an item is counted even if the inner delegate
      // throws. For example, 10 items with 3 included log "Total Items: 10 Included Items: 3".
      m_NbTotalItems++;

      if (p_IsIncluded)
      {
        m_NbIncludedItems++;
      }
      m_InnerCrawlingItemDelegate(p_Item, p_IsIncluded);
    }
  }
}
