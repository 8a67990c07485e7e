using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// A model representing the options of a field in a template.
    /// </summary>
    public class TemplateFieldOptionsModel
    {
        /// <summary>
        /// Indicates if the field is a field coming from an external source.
        /// </summary>
        [System.Obsolete("Use \"IsSourceSpecific\" instead.")]
        public bool IsExternal { get; internal set; }

        /// <summary>
        /// Indicates if the field is a facet.
        /// </summary>
        public bool IsFacet { get; internal set; }

        /// <summary>
        /// Indicates if the field is a multi-value facet.
        /// </summary>
        public bool IsMultiValueFacet { get; internal set; }

        /// <summary>
        /// Indicates if the field can be used for sorting.
        /// </summary>
        public bool IsSortable { get; internal set; }

        /// <summary>
        /// Indicates if the field is a field coming from an external source.
        /// </summary>
        public bool IsSourceSpecific { get; internal set; }

        /// <summary>
        /// Indicates if the field is included in the query.
        /// </summary>
        public bool IncludeInQuery { get; internal set; }

        /// <summary>
        /// Indicates if the field is included in the result.
        /// </summary>
        public bool IncludeInResults { get; internal set; }

        /// <summary>
        /// Indicates if the field is included in the free text search.
        /// </summary>
        public bool IncludeForFreeTextSearch { get; internal set; }

        /// <summary>
        /// Indicates if the field use cache for computed facets.
        /// </summary>
        public bool UseCacheForComputedFacet { get; internal set; }

        /// <summary>
        /// Indicates if the field use cache for nested queries.
        /// </summary>
        public bool UseCacheForNestedQuery { get; internal set; }

        /// <summary>
        /// Indicates if the field use cache for numerical queries.
        /// </summary>
        public bool UseCacheForNumericQuery { get; internal set; }

        /// <summary>
        /// Indicates if the field use cache for sorting.
        /// </summary>
        public bool UseCacheForSort { get; internal set; }

        /// <summary>
        /// Indicates if the field is used in ranking.
        /// </summary>
        public bool? UseForRanking { get; internal set; }

        /// <summary>
        /// Indicates if the field can be stemmed.
        /// </summary>
        public bool UseStemming { get; internal set; }
    }

    /// <summary>
    /// A model representing a field in a template.
    /// </summary>
    public class TemplateFieldModel
    {
        /// <summary>
        /// The name of the field.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Field name that will be shown in the UI instead of the field name.
        /// </summary>
        public string TranslatedName { get; internal set; }

        /// <summary>
        /// The type of the field.
        /// </summary>
        public string Type { get; internal set; }

        /// <summary>
        /// Indicates if the field is included in the parent source's indexes.
        /// </summary>
        public bool Included { get; internal set; }

        /// <summary>
        /// A list of all the index names where the field is indexed.
        /// </summary>
        public IEnumerable<string> Indexes { get; internal set; }

        /// <summary>
        /// The options of the field.
        /// </summary>
        public TemplateFieldOptionsModel Options { get; internal set; }

        /// <summary>
        /// Indicates if the field is mandatory.
        /// </summary>
        public bool Mandatory { get; internal set; }
    }

    /// <summary>
    /// Paginated list of template fields. Setters are internal, so only this assembly fills in the
    /// pages.
    /// </summary>
    public class TemplateFieldsModel : PaginatedModel<TemplateFieldModel>
    {
    }
}
