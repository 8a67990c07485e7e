/*
 * Adds to the pipeline args the templates of the items an index covers, computing them once per
 * index name and keeping them in the template cache. On a cache miss, FillTemplateCache finds the
 * index's Sitecore item crawlers and resolves each crawler's root item from its database under the
 * index's configured user. It then asks a template crawler for the templates below each root and
 * merges them by template ID. Process appends the cached or freshly built set to the args.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  /// <summary>
  /// Represents a processor than can add templates of indexed items to the list to templates to index.
  /// This will crawl to index to find indexed item and add their template to the list.
  /// </summary>
  public class AddTemplatesForIndexedItems : IProcessor<AldevelIndexingGetTemplatesArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Passed to each template crawler as its inbound filter switch when the cache is filled;
    /// changing it has no effect on templates already cached for an index.
    /// </summary>
    public bool ApplyInboundFilter { get; set; }

    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly IAldevelIndexFetcher m_IndexFetcher;
    private readonly ITemplateItemCrawlerFactory m_TemplateItemCrawlerFactory;
    private readonly ITemplateCache m_TemplateCache;
    private readonly IUserSwitcherFactory m_UserSwitcherFactory;

    #region Constructor

    public AddTemplatesForIndexedItems()
      : this(new SitecoreFactoryWrapper(), new AldevelIndexFetcher(), new TemplateItemCrawlerFactory(), TemplateCache.Singleton, new UserSwitcherFactory())
    {
    }

    /// <summary>
    /// Guards cache filling; it belongs to this instance, while the cache it fills is the one given
    /// to the constructor.
    /// </summary>
    private readonly object m_Lock = new object();

    internal AddTemplatesForIndexedItems(ISitecoreFactory p_SitecoreFactory, IAldevelIndexFetcher p_IndexFetcher, ITemplateItemCrawlerFactory p_TemplateItemCrawlerFactory, ITemplateCache p_TemplateCache, IUserSwitcherFactory p_UserSwitcherFactory)
    {
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_IndexFetcher, () => p_IndexFetcher);
      Precondition.NotNull(p_TemplateItemCrawlerFactory, () => p_TemplateItemCrawlerFactory);
      Precondition.NotNull(p_TemplateCache, () => p_TemplateCache);
      Precondition.NotNull(p_UserSwitcherFactory, () => p_UserSwitcherFactory);

      m_SitecoreFactory = p_SitecoreFactory;
      m_IndexFetcher = p_IndexFetcher;
      m_TemplateItemCrawlerFactory = p_TemplateItemCrawlerFactory;
      m_TemplateCache = p_TemplateCache;
      m_UserSwitcherFactory = p_UserSwitcherFactory;
    }

    #endregion

    public void Process(AldevelIndexingGetTemplatesArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      var watch = new System.Diagnostics.Stopwatch();
      watch.Start();

      // Recorded only for the closing log line, which shows the count before and after this
      // processor ran.
      int countBefore = p_Args.Templates.Count;

      IEnumerable<ITemplate> templates;

      if (!m_TemplateCache.TryGetTemplates(p_Args.IndexName, out templates))
      {
        lock (m_Lock) //only one thread to crawl and fill cache
        {
          //test again if in the meantime we did not have the cache filled
          if (!m_TemplateCache.TryGetTemplates(p_Args.IndexName, out templates))
          {
            s_Logger.Debug("Caching templates for index \"{0}\".", p_Args.IndexName);
            // The crawl runs inside the lock, so other threads that miss the cache wait for it
            // rather than crawling in parallel.
            templates = this.FillTemplateCache(p_Args.IndexName);
          }
        }
      }

      templates.ForEach(p_Args.Templates.Add);

      watch.Stop();
      s_Logger.Debug("Gathered templates in use for index \"{0}\". Templates before: {1}. Templates after: {2}. Duration: {3}.", p_Args.IndexName, countBefore, p_Args.Templates.Count, watch.Elapsed);
    }

    private IEnumerable<ITemplate> FillTemplateCache(string p_IndexName)
    {
      List<IItem> crawlerRoots = new List<IItem>();

      IDictionary<Sitecore.Data.ID, ITemplate> templates = new Dictionary<Sitecore.Data.ID, ITemplate>();

      ISearchIndex index = m_IndexFetcher.GetAldevelSearchIndex(p_IndexName);

      IProviderIndex providerIndex = index as IProviderIndex;

      //48439: get the list of crawlers...
      if (providerIndex != null)
      {
        // An index that is not an IProviderIndex has no crawlers to read, so the root list stays
        // empty.
        crawlerRoots.AddRange(this.GetCrawlerRoots(providerIndex));
      }

      //...then crawl from each root
      if (crawlerRoots.Any())
      {
        foreach (IItem crawlerRoot in crawlerRoots)
        {
          // Writing through the indexer lets a template reached from several roots replace its
          // earlier entry, where Add would throw on the repeated ID. With roots R1 and R2 both
          // yielding template T, the dictionary ends with one T.
          m_TemplateItemCrawlerFactory.Create(index, crawlerRoot, this.ApplyInboundFilter).GetTemplates().ForEach(template =>
            //Do not use Add. Use override
            templates[new Sitecore.Data.ID(template.ID)] = template
            );
        }
      }

      // The set is stored even when empty, so an index without usable crawler roots is not crawled
      // again on later calls.
      m_TemplateCache.SetTemplates(p_IndexName, templates.Values);

      return templates.Values;
    }

    /// <summary>
    /// Get the list of crawler roots
    /// </summary>
    private IEnumerable<IItem> GetCrawlerRoots(IProviderIndex p_Index)
    {
      // Only crawlers of type SitecoreItemCrawler supply roots; other crawler types are ignored.
      return p_Index.GetCrawlers().Where(crawler => crawler is SitecoreItemCrawler)
        .Cast<SitecoreItemCrawler>()
        .SelectOrDefault(crawler => this.GetCrawlerRootItem(p_Index as ISearchIndex, crawler))
        .SelectOrDefault(rootItem => rootItem);
    }

    /// <summary>
    /// Get the root item of the crawler.
    /// </summary>
    private IItem GetCrawlerRootItem(ISearchIndex p_Index, SitecoreItemCrawler p_Crawler)
    {
      IItem rootItem = null;
      // If the crawler's database cannot be found, the root stays null.
      IDatabaseWrapper database = m_SitecoreFactory.GetDatabase(p_Crawler.Database);

      if (database != null)
      {
        // The root is read under the user named in the index configuration, resolved the same way
        // AggregateItemCrawler does it.
        using (this.m_UserSwitcherFactory.CreateUserContextSwitcher(this.GetSitecoreUserName(p_Index), true))
        {
          rootItem = database.GetItem(p_Crawler.Root);
        }
      }

      return rootItem;
    }

    private string GetSitecoreUserName(ISearchIndex p_Index)
    {
      string userName = "";
      AldevelIndexConfiguration indexConfiguration = p_Index.Configuration as AldevelIndexConfiguration;
      if (indexConfiguration != null)
      {
        userName = indexConfiguration.SitecoreUsername;
      }
      return userName;
    }
  }
}
