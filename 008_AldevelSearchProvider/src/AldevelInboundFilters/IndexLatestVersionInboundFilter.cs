/*
 * Hands the wrapper a new IndexLatestVersionInboundFilter from the InboundFilters namespace each
 * time it asks, so that filter runs inside the Aldevel pipeline.
 */
using Aldevel.SearchProvider.InboundFilters;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;

namespace Aldevel.SearchProvider.AldevelInboundFilters
{

  // Latest version Filter 
  public class IndexLatestVersionInboundFilter : AbstractSitecoreInboundFilterWrapper
  {

    protected override InboundIndexFilterProcessor CreateInnerProcessor()
    {
      return new Aldevel.SearchProvider.InboundFilters.IndexLatestVersionInboundFilter();
    }
  }
}
