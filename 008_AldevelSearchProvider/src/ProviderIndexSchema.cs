/*
 * Builds the field-name lists a search index exposes from three sources: a field fetcher, facet
 * items from a facet fetcher, and a field map's configured fields. Each property queries its
 * sources again on every read, and the constructor rejects null sources.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Class used to find the index schema from different sources.
    /// </summary>
    public class ProviderIndexSchema : IProviderIndexSchema
    {
        private readonly IFieldFetcher m_FieldsFetcher;
        private readonly IFacetItemsFetcher m_FacetItemsFetcher;
        private readonly IAldevelFieldMap m_FieldMap;

        /// <summary>
        /// Gets all field names.
        /// </summary>
        public ICollection<string> AllFieldNames
        {
            // Returns each listed field's original name as a new list; unlike the other
            // properties, duplicates are kept.
            get { return m_FieldsFetcher.ListFieldInformation().Select(fieldInfo => fieldInfo.OriginalFieldName).ToList(); }
        }

        /// <summary>
        /// Gets the sort field names.
        /// </summary>
        public IEnumerable<string> SortFieldNames
        {
            get
            {
                var collectedFieldNames =
                    m_FieldsFetcher.ListFieldInformation().Where(field => !field.IsStringType).Select(field => field.OriginalFieldName);
                // Sortable names are fields the map marks sortable plus every non-string fetched
                // field; Distinct lists a name found in both only once.
                return m_FieldMap.GetAllFieldsConfiguration().Where(fieldConfig => fieldConfig.IsSortable).Select(fieldConfig => fieldConfig.FieldName)
                    .Concat(collectedFieldNames).Distinct();
            }
        }

        /// <summary>
        /// Gets the facet field names.
        /// </summary>
        public IEnumerable<string> FacetFieldNames
        {
            get
            {
                // Each facet item's "Parameters" field value counts as a field name; ToList runs
                // the fetch at once instead of on enumeration.
                var collectedFieldNames = m_FacetItemsFetcher.FetchFacetItems().Select(facet => facet.GetFieldValue("Parameters")).ToList();

                var otherSitecoreFields =
                    m_FieldsFetcher.ListFieldInformation().Where(field => !field.IsStringType).Select(field => field.OriginalFieldName);

                // Merges configured facet fields, facet parameters and non-string fetched fields
                // in that order, and Distinct keeps the first occurrence; the fetcher and map are
                // read only when the caller enumerates the result.
                return
                    m_FieldMap.GetAllFieldsConfiguration().Where(fieldConfig => fieldConfig.IsFacet).Select(fieldConfig => fieldConfig.FieldName)
                        .Concat(collectedFieldNames)
                        .Concat(otherSitecoreFields).Distinct();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderIndexSchema"/> class.
        /// </summary>
        /// <param name="p_FieldsFetcher">The fields fetcher.</param>
        /// <param name="p_FacetItemsFetcher">The facet items fetcher.</param>
        /// <param name="p_FieldMap">The field map.</param>
        public ProviderIndexSchema(IFieldFetcher p_FieldsFetcher, IFacetItemsFetcher p_FacetItemsFetcher, IAldevelFieldMap p_FieldMap)
        {
            Precondition.NotNull(p_FieldsFetcher, () => p_FieldsFetcher);
            Precondition.NotNull(p_FacetItemsFetcher, () => p_FacetItemsFetcher);
            Precondition.NotNull(p_FieldMap, () => p_FieldMap);

            m_FieldsFetcher = p_FieldsFetcher;
            m_FacetItemsFetcher = p_FacetItemsFetcher;
            m_FieldMap = p_FieldMap;
        } 
    }
}
