using System.Collections.Generic;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// A model representing a computed field.
    /// </summary>
    public class ComputedFieldModel
    {
        /// <summary>
        /// The name of the computed field. This name should always start with the prefix "@c".
        /// When this field is shown in the UI, the prefix is removed. For example, "productDescription" is a valid name for displaying the computed field "@cProductDescription" in the UI.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The user friendly name of the computed field (as defined in the source).
        /// </summary>
        public string TranslatedName { get; internal set; }

        /// <summary>
        /// The original sitecore type of the computed field.
        /// </summary>
        public string SitecoreType { get; internal set; }

        /// <summary>
        /// The data format of the computed field.
        /// </summary>
        public string AldevelType { get; internal set; }

        /// <summary>
        /// The name of the .NET class that implements the custom computed field.
        /// </summary>
        public string ImplementationType { get; internal set; }

        /// <summary>
        /// The list of the names of the indexes containing the field.
        /// </summary>
        public List<string> Indexes { get; internal set; }
    }

    /// <summary>
    /// A model representing an external field.
    /// </summary>
    public class ExternalFieldModel
    {
        /// <summary>
        /// The name of the external field.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The type of the external.
        /// </summary>
        public string Type { get; internal set; }

        /// <summary>
        /// The indexes where the external field is available.
        /// </summary>
        public List<string> Indexes { get; internal set; }
    }

    /// <summary>
    /// Paginated computed fields. TotalPages and TotalEntries can only be set inside this assembly.
    /// </summary>
    public class ComputedFieldsModel : PaginatedModel<ComputedFieldModel>
    {
    }

    /// <summary>
    /// Paginated external fields, built the same way as the computed field pages.
    /// </summary>
    public class ExternalFieldsModel : PaginatedModel<ExternalFieldModel>
    {
    }
}
