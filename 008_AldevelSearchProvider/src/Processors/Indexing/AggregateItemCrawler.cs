/*
 * Walks an item tree depth-first from RootItem and hands every item to a caller-supplied delegate,
 * together with a flag saying whether its content may be crawled. CrawlItems opens one user
 * context switch and keeps it open for the whole recursion. CrawlItemUsingDatabase visits an item
 * and then its children. ShouldIncludeItem decides the flag by running the inbound filter pipeline
 * when EnableInboundFilter is set.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Collections;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing
{
  /// <summary>
  /// Represents the aggregate item crawler.
  /// @since 3.3.4.
  /// </summary>
  public class AggregateItemCrawler : IAggregateItemCrawler
  {
    public ISearchIndex SearchIndex { get; private set; }
    /// <summary>
    /// Read from SearchIndex on every call, so it follows the index's current name rather than a
    /// copy taken at construction.
    /// </summary>
    public string IndexName { get { return this.SearchIndex.Name; } }

    public IItem RootItem { get; private set; }
    public bool EnableInboundFilter { get; private set; }

    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly IUserSwitcherFactory m_UserSwitcherFactory;

    #region Constructor

    /// <summary>
    /// Builds the default pipeline runner and user switcher; the internal constructor takes them as
    /// parameters so they can be replaced.
    /// </summary>
    public AggregateItemCrawler(ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter)
      : this(new PipelineRunnerHandler(new PipelineRunner()), new UserSwitcherFactory(), p_SearchIndex, p_RootItem, p_EnableInboundFilter)
    {
    }

    internal AggregateItemCrawler(IPipelineRunnerHandler p_PipelineRunnerHandler, IUserSwitcherFactory p_UserSwitcherFactory, ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter)
    {
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_UserSwitcherFactory, () => p_UserSwitcherFactory);
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
      Precondition.NotNull(p_RootItem, () => p_RootItem);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_UserSwitcherFactory = p_UserSwitcherFactory;
      this.SearchIndex = p_SearchIndex;
      this.RootItem = p_RootItem;
      this.EnableInboundFilter = p_EnableInboundFilter;
    }

    #endregion

    /// <inheritdoc />
    public void CrawlItems(CrawlingItemDelegate p_CrawlingItemDelegate)
    {
      Precondition.NotNull(p_CrawlingItemDelegate, () => p_CrawlingItemDelegate);

      // The whole recursive walk runs under the user named in the index configuration, or under an
      // empty name when the configuration is not a AldevelIndexConfiguration.
      using (this.m_UserSwitcherFactory.CreateUserContextSwitcher(this.GetSitecoreUserName(), false))
      {
        this.CrawlItemUsingDatabase(p_CrawlingItemDelegate, this.RootItem);
      }
    }

    private void CrawlItemUsingDatabase(CrawlingItemDelegate p_CrawlingItemDelegate, IItem p_Item)
    {
      //On this item. First process the inbound filter (if enabled), then trigger event
      bool canCrawlContent = this.ShouldIncludeItem(p_Item);
      // The delegate is called for every item, excluded or not; exclusion only turns the flag to
      // false, and the children below are still visited. For example, with root A excluded and
      // child B included, the delegate receives (A, false) then (B, true).
      p_CrawlingItemDelegate(p_Item, canCrawlContent);

      //Recursively trigger event on the children of p_Item
      if (p_Item.HasChildren)
      {
        // SkipSorting means siblings are not put into sorted order before they are visited;
        // recursion depth grows with tree depth.
        p_Item.GetChildren(ChildListOptions.SkipSorting).ForEach(child => this.CrawlItemUsingDatabase(p_CrawlingItemDelegate, child));
      }
    }

    private bool ShouldIncludeItem(IItem p_Item)
    {
      // Starts as true, so when the inbound filter is disabled every item is reported as crawlable
      // without running any pipeline.
      bool shouldIncludeItem = true;

      if (this.EnableInboundFilter)
      {
        //inbound filter
        AldevelInboundFilterPipelineArgs args =
          new AldevelInboundFilterPipelineArgs(p_Item.ToIndexableWrapper(), this.SearchIndex);

        this.m_PipelineRunnerHandler.RunPipeline(args);

        // Pipeline processors mark exclusion on the args, and the result is read only after the
        // whole pipeline has run.
        shouldIncludeItem = !args.IsExcluded;

      }

      return shouldIncludeItem;
    }

    private string GetSitecoreUserName()
    {
      string userName = "";
      AldevelIndexConfiguration indexConfiguration = this.SearchIndex.Configuration as AldevelIndexConfiguration;
      if (indexConfiguration != null)
      {
        userName = indexConfiguration.SitecoreUsername;
      }
      return userName;
    }
  }
}
