/*
 * Passes the configured ApplyToPaths value to a new HasLayoutInboundFilter from the InboundFilters
 * namespace, so the wrapper runs that filter inside the Aldevel pipeline.
 */
using Aldevel.SearchProvider.InboundFilters;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;

namespace Aldevel.SearchProvider.AldevelInboundFilters
{
  public class HasLayoutInboundFilter : AbstractSitecoreInboundFilterWrapper
  {
    public string ApplyToPaths
    {
      get; set;
    }

    protected override InboundIndexFilterProcessor CreateInnerProcessor()
    {
      return new Aldevel.SearchProvider.InboundFilters.HasLayoutInboundFilter { ApplyToPaths = this.ApplyToPaths };
    }
  }
}
