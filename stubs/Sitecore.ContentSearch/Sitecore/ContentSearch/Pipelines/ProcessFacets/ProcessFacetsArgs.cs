// Stand-in for the host's Sitecore.ContentSearch.Pipelines.ProcessFacets.ProcessFacetsArgs: the facet values a search returned, as a virtual field may rewrite them.
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.ProcessFacets
{
    public class ProcessFacetsArgs : PipelineArgs
    {
        public ProcessFacetsArgs(IDictionary<string, ICollection<KeyValuePair<string, int>>> facets, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, FieldNameTranslator fieldNameTranslator)
        {
            Facets = facets;
            VirtualFieldProcessors = virtualFieldProcessors;
            FieldNameTranslator = fieldNameTranslator;
        }

        public IDictionary<string, ICollection<KeyValuePair<string, int>>> Facets { get; set; }

        public IEnumerable<IFieldQueryTranslator> VirtualFieldProcessors { get; }

        public FieldNameTranslator FieldNameTranslator { get; }
    }
}
