/*
 * Exposes an item-path inbound indexing filter that can be configured by property. It builds the
 * InboundFilters implementation and passes the configured content start paths to it.
 */
using Aldevel.SearchProvider.InboundFilters;

using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using Sitecore.Diagnostics;

namespace Aldevel.SearchProvider.AldevelInboundFilters
{
  public class ItemPathInboundFilter : AbstractSitecoreInboundFilterWrapper
  {
    public string ContentStartPaths { get; set; }

    protected override InboundIndexFilterProcessor CreateInnerProcessor()
    {
      // Fully qualified because the short name would resolve to this wrapper class itself.
      return new global::Aldevel.SearchProvider.InboundFilters.ItemPathInboundFilter
      {
        ContentStartPaths = this.ContentStartPaths
      };
    }
  }
}
