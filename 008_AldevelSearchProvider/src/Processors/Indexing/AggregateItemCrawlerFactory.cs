/*
 * Chooses which crawler feeds a target index from a given root item. Create asks
 * CanCrawlWithSearchIndex whether the descendants can be read from another index. If they can, it
 * returns a SearchAggregateItemCrawler over that source index. Otherwise it returns an
 * AggregateItemCrawler that walks the item tree and honours the inbound filter flag. The pipeline
 * runner and user switcher are shared by every tree crawler this factory creates.
 */
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing
{
  /// <summary>
  /// Represents the aggregate item crawler factory.
  /// @since 3.3.4.
  /// </summary>
  public class AggregateItemCrawlerFactory : IAggregateItemCrawlerFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAldevelSettings m_Settings;
    private readonly IContentSearchManager m_ContentSearchManager;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly IUserSwitcherFactory m_UserSwitchFactory;

    #region Constructor

    public AggregateItemCrawlerFactory()
      : this(new AldevelSettings(new SettingsWrapper()), new ContentSearchManagerWrapper(), new PipelineRunnerHandler(new PipelineRunner()), new UserSwitcherFactory())
    {
    }

    internal AggregateItemCrawlerFactory(IAldevelSettings p_Settings, IContentSearchManager p_ContentSearchManager, IPipelineRunnerHandler p_PipelineRunnerHandler, IUserSwitcherFactory p_UserSwitcherFactory)
    {
      Precondition.NotNull(p_Settings, () => p_Settings);
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_UserSwitcherFactory, () => p_UserSwitcherFactory);

      m_Settings = p_Settings;
      m_ContentSearchManager = p_ContentSearchManager;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_UserSwitchFactory = p_UserSwitcherFactory;
    }

    #endregion

    public IAggregateItemCrawler Create(ISearchIndex p_TargetSearchIndex, IItem p_RootItem, bool p_EnableInboundFilter)
    {
      Precondition.NotNull(p_TargetSearchIndex, () => p_TargetSearchIndex);
      Precondition.NotNull(p_RootItem, () => p_RootItem);

      IAggregateItemCrawler aggregateItemCrawler = null;

      ISearchIndex sourceSearchIndex;

      if (this.CanCrawlWithSearchIndex(p_RootItem, p_TargetSearchIndex, out sourceSearchIndex))
      {
        // The inbound filter flag is not passed here, so search-based crawls report every item as
        // crawlable without filtering.
        aggregateItemCrawler = new SearchAggregateItemCrawler(sourceSearchIndex, p_TargetSearchIndex, p_RootItem);
      }
      else
      {
        aggregateItemCrawler = new AggregateItemCrawler(m_PipelineRunnerHandler, m_UserSwitchFactory, p_TargetSearchIndex,
          p_RootItem, p_EnableInboundFilter);
      }

      return aggregateItemCrawler;
    }

    private bool CanCrawlWithSearchIndex(IItem p_RootItem, ISearchIndex p_TargetIndex,
      out ISearchIndex p_SourceIndex)
    {
      // Set first so the out value is null on every early return.
      p_SourceIndex = null;
      if (!m_Settings.AllowSearchItemCrawling)
      {
        // With search item crawling disabled in settings, the tree crawler is always used.
        return false;
      }

      try
      {
        p_SourceIndex = m_ContentSearchManager.GetIndex(p_RootItem.ToIndexable());
      }
      catch (IndexNotFoundException inex)
      {
        // A root with no matching index is not treated as an error: it is logged at debug level
        // and the tree crawler is chosen.
        s_Logger.Debug(string.Format("Cannot retrieve search index for item \"{0}\".", p_RootItem.Uri), inex);
        p_SourceIndex = null;
      }

      // The source must differ by name from the target, so a crawl never reads from the index it
      // is feeding. For example, a root mapped to index "web" with target "custom" gives true;
      // with target "web" it gives false.
      return p_SourceIndex != null && p_SourceIndex.Name != p_TargetIndex.Name;
    }
  }
}
