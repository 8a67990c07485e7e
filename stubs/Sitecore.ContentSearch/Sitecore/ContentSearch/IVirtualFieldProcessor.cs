// Stand-in for the host's Sitecore.ContentSearch.IVirtualFieldProcessor: a field that exists only in queries, translated into real fields and facets.
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Pipelines.GetFacets;
using Sitecore.ContentSearch.Pipelines.ProcessFacets;

namespace Sitecore.ContentSearch
{
    public interface IVirtualFieldProcessor : IFieldQueryTranslator
    {
        string FieldName { get; }

        GetFacetsArgs TranslateFacetQuery(GetFacetsArgs args);

        IDictionary<string, ICollection<KeyValuePair<string, int>>> TranslateFacetResult(ProcessFacetsArgs args);
    }
}
