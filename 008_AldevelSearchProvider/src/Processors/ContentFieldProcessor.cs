/*
 * Handles the virtual '_content' field: queries on it are rewritten into a single equality
 * comparison on the value, while field results, facet queries and facet results pass through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Pipelines.GetFacets;
using Sitecore.ContentSearch.Pipelines.ProcessFacets;

namespace Aldevel.SearchProvider.Processors {
    public class ContentFieldProcessor : IVirtualFieldProcessor, IFieldQueryTranslator {
        public string FieldName {
            get { return "_content"; }
        }

        public TranslatedFieldQuery TranslateFieldQuery(string p_FieldName, object p_FieldValue, ComparisonType p_Comparison,
            FieldNameTranslator p_FieldNameTranslator) {
            // The requested comparison type, field name and translator are ignored; every query
            // becomes an Equal comparison with an empty field name that carries only the value.
            return new TranslatedFieldQuery {
                FieldComparisons = { new Tuple<string, object, ComparisonType>("", p_FieldValue, ComparisonType.Equal) }
            };
        }

        public IDictionary<string, object> TranslateFieldResult(IDictionary<string, object> p_Fields, FieldNameTranslator p_FieldNameTranslator) {
            return p_Fields;
        }

        public GetFacetsArgs TranslateFacetQuery(GetFacetsArgs p_Args) {
            return p_Args;
        }

        public IDictionary<string, ICollection<KeyValuePair<string, int>>> TranslateFacetResult(ProcessFacetsArgs p_Args) {
            return p_Args.Facets;
        }
    }
}
