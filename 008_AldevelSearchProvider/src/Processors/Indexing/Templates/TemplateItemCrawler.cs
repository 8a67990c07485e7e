/*
 * Collects the distinct templates of the items a crawl includes below a root item. GetTemplates
 * clears the map, runs the crawl through a profiler that forwards each item to CrawlItemHandler,
 * and returns the map's values. The map is keyed by template ID, so each template appears once.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Templates;
using Sitecore.Data;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public class TemplateItemCrawler : ITemplateItemCrawler
  {
    private readonly IAggregateItemCrawler m_AggregateItemCrawler = null;
    private readonly ITemplateManager m_TemplateManager = null;
    private readonly Dictionary<ID, ITemplate> m_Templates = null;

    public TemplateItemCrawler(IAggregateItemCrawler p_AggregateItemCrawler, ITemplateManager p_TemplateManager)
    {
      Precondition.NotNull(p_AggregateItemCrawler, () => p_AggregateItemCrawler);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

      m_AggregateItemCrawler = p_AggregateItemCrawler;
      m_TemplateManager = p_TemplateManager;
      m_Templates = new Dictionary<ID, ITemplate>();
    }

    public IEnumerable<ITemplate> GetTemplates()
    {
      using (var profiler = new ItemCrawlerProfiler(m_AggregateItemCrawler.RootItem.Uri.DefaultUri, CrawlItemHandler))
      {
        m_Templates.Clear();
        m_AggregateItemCrawler.CrawlItems(profiler.OnItemCrawled);
      }
      // The values view is backed by this instance's dictionary, so a later GetTemplates call
      // clears and refills what an earlier caller holds.
      return m_Templates.Values;
    }

    private void CrawlItemHandler(IItem p_Item, bool p_IsIncluded)
    {
      if (p_IsIncluded)
      {
        ID templateId = new ID(p_Item.TemplateID);

        if (!m_Templates.ContainsKey(templateId))
        {
          // Items excluded by the crawl, or whose template cannot be resolved, add nothing.
          ITemplate currentTemplate = m_TemplateManager.GetTemplate(p_Item);

          if (currentTemplate != null)
          {
            m_Templates[templateId] = currentTemplate;
          }
        }
      }
    }
  }
}
