/*
 * Builds an ItemsWithLayoutCrawler over an aggregate item crawler for a given index and root item.
 * One template manager is shared by every crawler it creates. Each Create call returns a new
 * crawler with its own result dictionary, so results from separate calls never mix.
 */
using Sitecore.ContentSearch;
using Aldevel.Framework.Items;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Templates;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates {
    public class ItemsWithLayoutCrawlerFactory : IItemsWithLayoutCrawlerFactory {
        readonly ITemplateManager m_TemplateManager;
        readonly IAggregateItemCrawlerFactory m_AggregateItemCrawlerFactory;

        /// <summary>
        /// Default wiring with the concrete template manager wrapper and aggregate crawler factory;
        /// the internal constructor accepts substitutes.
        /// </summary>
        public ItemsWithLayoutCrawlerFactory()
            : this(new TemplateManagerWrapper(), new AggregateItemCrawlerFactory()) {
        }

        internal ItemsWithLayoutCrawlerFactory(ITemplateManager p_TemplateManager, IAggregateItemCrawlerFactory p_AggregateItemCrawlerFactory) {
            Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
            Precondition.NotNull(p_AggregateItemCrawlerFactory, () => p_AggregateItemCrawlerFactory);

            m_TemplateManager = p_TemplateManager;
            m_AggregateItemCrawlerFactory = p_AggregateItemCrawlerFactory;
        }

        public ITemplateItemCrawler Create(ISearchIndex p_SearchIndex, IItem p_RootItem, bool p_EnableInboundFilter) {
            Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
            Precondition.NotNull(p_RootItem, () => p_RootItem);

            // The inbound filter flag is passed unchanged to the aggregate crawler factory.
            return new ItemsWithLayoutCrawler(m_AggregateItemCrawlerFactory.Create(p_SearchIndex, p_RootItem, p_EnableInboundFilter), m_TemplateManager);
        }
    }
}
