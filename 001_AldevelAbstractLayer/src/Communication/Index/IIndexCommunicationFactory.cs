namespace Aldevel.AbstractLayer.Communication.Index
{
    using Aldevel.AbstractLayer.FieldManagement;
    using Aldevel.Framework.Configuration;
    using Aldevel.Framework.Databases;
    using Aldevel.Framework.Fields;
    using Aldevel.Framework.Utils;
    using System.Collections.Generic;

    /// <summary>
    /// A factory to create an <see cref="IIndexCommunication"/> object
    /// </summary>
    public interface IIndexCommunicationFactory
    {
        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="p_Config">The configuration of the index</param>
        /// <param name="p_FieldNameTranslator">The Aldevel field name translator</param>
        /// <param name="p_FieldFetcherFactory">The factory used to create IFieldFetcher that will list fields configuration</param>
        /// <param name="p_IndexDatabaseProperties">The properties of the index source database</param>
        /// <param name="p_AldevelFieldMap">The Aldevel fields configuration</param>
        /// <param name="p_UrlUtilities">URL related utilities</param>
        /// <param name="p_IndexDatabases">The databases under the index. Last database takes precedence.</param>
        void Initialize(AldevelIndexConfiguration p_Config, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties, IAldevelFieldMap p_AldevelFieldMap, IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases);

        /// <summary>
        /// Creates an instance of the <see cref="IIndexCommunication"/> object using the current factory
        /// </summary>
        IIndexCommunication CreateCommunication();

        /// <summary>
        /// Indicates if we are using the cloud communication or not.
        /// </summary>
        bool IsCloud { get; }
    }
}
