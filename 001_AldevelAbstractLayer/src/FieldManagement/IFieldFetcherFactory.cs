namespace Aldevel.AbstractLayer.FieldManagement
{
    using Sitecore.ContentSearch;
    using Aldevel.Framework.Fields;
    using Aldevel.Framework.Configuration;
    using System.Collections.Generic;
    using Aldevel.Framework.Databases;

    /// <summary>
    /// Defines a representation of a factory that creates <see cref="IFieldFetcher"/> objects.
    /// </summary>
    public interface IFieldFetcherFactory
    {
        /// <summary>
        /// Create a computed field fetcher using a given <see cref="IFieldMap"/> as a source map for the information to fetch.
        /// </summary>
        /// <param name="p_DocumentBuilderOptions">The source map used to get computed field linked information as well as field names used by those computed fields.</param>
        /// <returns>An instance of <see cref="IFieldFetcher"/> using an <see cref="IFieldMap"/> to create <see cref="FieldInformation"/> objects.</returns>
        IFieldFetcher CreateComputedFieldFetcher(IDocumentBuilderOptions p_DocumentBuilderOptions);

        /// <summary>
        /// Create an external field fetcher using a given <see cref="IFieldMap"/> as a source map for the information to fetch.
        /// </summary>
        /// <param name="p_FieldMap">The source map used to get external field linked information.</param>
        /// <returns>An instance of <see cref="IFieldFetcher"/> using an <see cref="IFieldMap"/> to create <see cref="FieldInformation"/> objects.</returns>
        IFieldFetcher CreateExternalFieldFetcher(IAldevelFieldMap p_FieldMap);

        /// <summary>
        /// Create a system field fetcher using a given <see cref="IFieldMap"/> as a source map for the information to fetch.
        /// </summary>
        /// <param name="p_FieldMap">The source map used to get system field linked information.</param>
        /// <returns>An instance of <see cref="IFieldFetcher"/> using an <see cref="IFieldMap"/> to create <see cref="FieldInformation"/> objects.</returns>
        IFieldFetcher CreateFieldMapFieldFetcher(IAldevelFieldMap p_FieldMap);

        /// <summary>
        /// Create a Sitecore special field fetcher that creates <see cref="FieldInformation"/> using the fields defined in the <see cref="FieldIdSettings"/>.
        /// </summary>
        /// <param name="p_IndexConfiguration">
        /// The configuration of the index.
        /// </param>
        /// <param name="p_IndexDatabases">
        /// The databases assigned to process the index. The last database takes precendence.
        /// </param>
        /// <param name="p_IndexName">
        /// The name of the index.
        /// </param>
        /// <returns>
        /// A field fetcher that returns mandatory Sitecore fields using FieldInformation for a given index.
        /// </returns>
        IFieldFetcher GetEffectiveIndexedFieldFetcher(AldevelIndexConfiguration p_IndexConfiguration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, string p_IndexName);

        /// <summary>
        /// Create a Sitecore special field fetcher that creates <see cref="FieldInformation"/> using the fields defined in the <see cref="SearchFieldIdSettings"/>.
        /// </summary>
        /// <returns>A field fetcher that returns mandatory Sitecore fields using FieldInformation.</returns>
        IFieldFetcher CreateSitecoreSpecialFieldFetcher();

        /// <summary>
        /// Create a Aldevel special field fetcher that creates <see cref="FieldInformation"/> using the field defined by <see cref="Constants.URI_FIELD"/>.
        /// </summary>
        /// <returns>A field fetcher that returns mandatory Aldevel fields using FieldInformation.</returns>
        IFieldFetcher CreateAldevelSpecialFieldFetcher();

        /// <summary>
        /// Create an Analytics field fetcher that creates <see cref="FieldInformation"/> using the fields defined in the aldevel_analytics field map.
        /// </summary>
        /// <returns>A field fetcher that returns mandatory Analytics fields using FieldInformation.</returns>
        IFieldFetcher CreateAnalyticsFieldsFetcher();
    }
}
