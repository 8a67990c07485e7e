/*
 * Builds a template crawler for a given index and root item. Each call creates a new aggregate
 * item crawler with the index, the root and the inbound-filter flag. The factory's pipeline runner
 * handler, user switcher factory and template manager are shared across all crawlers it creates.
 * The parameterless constructor supplies default implementations, and the internal one takes them
 * explicitly and rejects nulls.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public class TemplateItemCrawlerFactory : ITemplateItemCrawlerFactory
  {
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler = null;
    private readonly IUserSwitcherFactory m_UserSwitcherFactory = null;
    private readonly ITemplateManager m_TemplateManager = null;

    public TemplateItemCrawlerFactory() : this(new PipelineRunnerHandler(new PipelineRunner()), new UserSwitcherFactory(), new TemplateManagerWrapper())
    {
    }

    internal TemplateItemCrawlerFactory(IPipelineRunnerHandler p_PipelineRunnerHandler, IUserSwitcherFactory p_UserSwitcherFactory, ITemplateManager p_TemplateManager)
    {
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_UserSwitcherFactory, () => p_UserSwitcherFactory);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_UserSwitcherFactory = p_UserSwitcherFactory;
      m_TemplateManager = p_TemplateManager;
    }

    public ITemplateItemCrawler Create(ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter)
    {
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
      Precondition.NotNull(p_RootItem, () => p_RootItem);

      // Each returned crawler owns its own template map, so crawlers from one factory do not share
      // results.
      return new TemplateItemCrawler(new AggregateItemCrawler(m_PipelineRunnerHandler, m_UserSwitcherFactory, p_SearchIndex, p_RootItem, p_EnableInboundFilter), m_TemplateManager);
    }
  }
}
