namespace Aldevel.AbstractLayer.FieldManagement
{
    using System.Collections.Generic;
    using Aldevel.Framework.Fields.Config;
    using Aldevel.Framework.Configuration;

    /// <summary>
    /// Utility class grouping the behavior of different <see cref="IFieldFetcherFactory"/> to fetch fields
    /// the way the syncrhonizer used to do it.
    /// </summary>
    /// <remarks>
    /// <b>Performance note:</b> This class will always use the latest version of indexed fields for a given index, but will
    /// make a call to the field fetcher each time in order to create the list.  Since some field fetchers are caching
    /// the generated list of IDocumentType, the call to the field fetcher will have a reasonable performance.  We don't
    /// want to cache the returned list since we want to make sure we always return the latest version.
    /// </remarks>
    public interface IFieldsHandlerUtility
    {
        /// <summary>
        /// Gets the list of field configurations for the indexed fields for a given <see cref="ISearchIndex"/>.
        /// </summary>
        /// <returns>A list of field configurations for the indexed fields for a given <see cref="ISearchIndex"/>.</returns>
        /// <remarks>
        /// Returns a list of field configurations even if the <see cref="ISearchIndex"/> is not configured for indexing.
        /// </remarks>
        /// <return>A list of field configurations for the indexed fields for a given <see cref="ISearchIndex"/>.</return>
        IEnumerable<FieldConfig> GetCompleteFieldConfigs();

        /// <summary>
        /// Gets the list of field configurations for the indexed fields for the index whose name is parameter.
        /// </summary>
        /// <returns>A list of field configurations for the indexed fields for the index whose name is parameter.</returns>
        /// <remarks>
        /// Returns a list of field configurations even if the <see cref="ISearchIndex"/> is not configured for indexing.
        /// </remarks>
        /// <return>A list of field configurations for the indexed fields for a given <see cref="ISearchIndex"/>.</return>
        IEnumerable<FieldConfig> GetCompleteFieldConfigs(string p_IndexName);

        /// <summary>
        /// Gets the list of external fields configurations for the index (fields whose translated name is not prefixed by the search field prefix).
        /// </summary>
        /// <returns>The list of external fields configurations (that are not translated) of the index.</returns>
        IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFields();

        /// <summary>
        /// Gets the list of computed fields information for a given index.
        /// </summary>
        /// <returns>The list of computed fields information for a given index.</returns>
        IEnumerable<IComputedFieldInformation> GetComputedFields();

        /// <summary>
        /// Creates the field config from the field information.
        /// </summary>
        /// <param name="p_FieldInformation">The field information.</param>
        /// <returns>The <see cref="FieldConfig"/> for this field.</returns>
        FieldConfig CreateFieldConfigFromFieldInformation(FieldInformation p_FieldInformation);
    }
}
