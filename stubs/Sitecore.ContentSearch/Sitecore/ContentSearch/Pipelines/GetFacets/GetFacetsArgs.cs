// Stand-in for the host's Sitecore.ContentSearch.Pipelines.GetFacets.GetFacetsArgs: the facet fields a query asks for, as a virtual field may rewrite them.
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.GetFacets
{
    public class GetFacetsArgs : PipelineArgs
    {
        public GetFacetsArgs(IEnumerable<string> facets, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, FieldNameTranslator fieldNameTranslator)
        {
            Facets = facets;
            VirtualFieldProcessors = virtualFieldProcessors;
            FieldNameTranslator = fieldNameTranslator;
        }

        public IEnumerable<string> Facets { get; set; }

        public IEnumerable<IFieldQueryTranslator> VirtualFieldProcessors { get; }

        public FieldNameTranslator FieldNameTranslator { get; }
    }
}
