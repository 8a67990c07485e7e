/*
 * Crawls the items under one root and collects, by template ID, the template of each included item
 * that has a layout. Items reach CrawlItemHandler through an ItemCrawlerProfiler wrapped around
 * the crawl. Each GetTemplates call clears and refills one dictionary.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Templates;
using Sitecore.Data;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates {
    public class ItemsWithLayoutCrawler : ITemplateItemCrawler {
        readonly IAggregateItemCrawler m_AggregateItemCrawler;
        readonly ITemplateManager m_TemplateManager;
        readonly Dictionary<ID, ITemplate> m_Templates;

        internal ItemsWithLayoutCrawler(IAggregateItemCrawler p_AggregateItemCrawler, ITemplateManager p_TemplateManager) {
            Precondition.NotNull(p_AggregateItemCrawler, () => p_AggregateItemCrawler);
            Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

            m_AggregateItemCrawler = p_AggregateItemCrawler;
            m_TemplateManager = p_TemplateManager;
            m_Templates = new Dictionary<ID, ITemplate>();
        }

        public IEnumerable<ITemplate> GetTemplates() {
            using (ItemCrawlerProfiler profiler = new ItemCrawlerProfiler(m_AggregateItemCrawler.RootItem.Uri.DefaultUri, CrawlItemHandler)) {
                m_Templates.Clear();
                m_AggregateItemCrawler.CrawlItems(profiler.OnItemCrawled);
            }

            // Returns the dictionary's live value view, so a later call on this instance changes a
            // collection returned earlier. Copy it if it must be kept.
            return m_Templates.Values;
        }

        void CrawlItemHandler(IItem p_Item, bool p_IsIncluded) {
            if (!p_IsIncluded) {
                return;
            }

            if (p_Item.Visualization != null && p_Item.Visualization.Layout != null && p_Item.TemplateID != null) {
                ID templateId = new ID(p_Item.TemplateID);

                // Only the first item with a given template ID triggers a template lookup; later
                // items with that template are skipped.
                if (!m_Templates.ContainsKey(templateId)) {
                    ITemplate template = m_TemplateManager.GetTemplate(p_Item);

                    if (template != null) {
                        m_Templates[templateId] = template;
                    }
                }
            }
        }
    }
}
