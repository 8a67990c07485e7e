using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch;
using System.Reflection;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Class used to help manage all Aldevel index rules and settings.
    /// </summary>
    public class ProviderIndexHelperFactory : IProviderIndexHelperFactory
    {
        /// <summary>
        /// Crawlers are matched by reflection on a public instance property with this exact name
        /// and a string type, so renaming it stops every crawler from reporting a database.
        /// </summary>
        public const string DATABASE_PROPERTY_NAME = "Database";
        
        /// <summary>
        /// Creates the index communication object.
        /// </summary>
        /// <param name="p_IndexConfiguration">The index configuration.</param>
        /// <param name="p_FieldNameTranslator">The field name translator.</param>
        /// <param name="p_FieldFetcherFactory">The basic field fetcher factory.</param>
        /// <param name="p_IndexDatabaseProperties">The index database properties.</param>
        /// <param name="p_UrlUtilities">The url utilities.</param>
        /// <param name="p_IndexDatabases">The index databases.</param>
        /// <returns>The index communication used by an indexer.</returns>
        public IIndexCommunication CreateIndexCommunication(AldevelIndexConfiguration p_IndexConfiguration,
            IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory,
            IIndexDatabaseProperties p_IndexDatabaseProperties, IUrlUtilities p_UrlUtilities,
            IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            // This only delegates; all null checks happen in CreateCESCommunication, so a null
            // argument fails there and not here.
            return CreateCESCommunication(p_IndexConfiguration, p_FieldNameTranslator, p_FieldFetcherFactory,
                p_IndexDatabaseProperties, p_UrlUtilities, p_IndexDatabases);
        }

        /// <summary>
        /// Creates the index names builder.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <param name="p_UrlUtilities">The url utilities.</param>
        /// <returns>The index name builder used to keep track of naming conventions for multiple applications.</returns>
        public IIndexNamesBuilder CreateIndexNamesBuilder(string p_IndexName, IUrlUtilities p_UrlUtilities)
        {
            // An empty index name is rejected here as well as a null one, before the names builder
            // is created.
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

            return new AldevelIndexNamesBuilder(p_IndexName, p_UrlUtilities);
        }

        /// <summary>
        /// Creates the provider index schema.
        /// </summary>
        /// <param name="p_Databases">The databases.</param>
        /// <param name="p_Configuration">The configuration.</param>
        /// <returns>The index schema used to keep track of all available fields.</returns>
        public IProviderIndexSchema CreateProviderIndexSchema(IEnumerable<string> p_Databases,
            AldevelIndexConfiguration p_Configuration)
        {
            Precondition.NotNull(p_Databases, () => p_Databases);
            Precondition.NotNull(p_Configuration, () => p_Configuration);

            // Fetchers are passed in this order, so any merged listing from MultipleFieldsFetcher
            // follows it, and computed fields come last.
            var m_FieldFetchers = new MultipleFieldsFetcher(new IFieldFetcher[]
            {
                new AldevelFieldFetcher(),
                new SitecoreFieldFetcher(p_Databases, new SitecoreFactoryWrapper(), new TemplateManagerWrapper()), 
                new SitecoreSpecialFieldsFetcher(),
                new ComputedFieldsFetcher(p_Configuration.DocumentOptions)
            });

            var m_FacetItemsFetcher = new FacetItemsFetcher(new SitecoreContextWrapper());

            // The "as" cast gives null when FieldMap is not an IAldevelFieldMap, and the
            // ProviderIndexSchema constructor then rejects it through its NotNull check.
            return new ProviderIndexSchema(m_FieldFetchers, m_FacetItemsFetcher, p_Configuration.FieldMap as IAldevelFieldMap);
        }

        /// <summary>
        /// Gets the associated database names based on the crawlers.
        /// </summary>
        /// <param name="p_Crawlers">The crawlers.</param>
        /// <returns>The associated database names.</returns>
        public IEnumerable<string> GetAssociatedDatabaseNames(IEnumerable<IProviderCrawler> p_Crawlers)
        {
            // A HashSet is used so that crawlers sharing a database give that name only once; the
            // order of the result is not defined.
            var associatedDatabases = new HashSet<string>();

            // Unlike the other factory methods, p_Crawlers is not checked, so a null sequence
            // throws here when it is enumerated.
            foreach (var crawler in p_Crawlers)
            {
                // Null crawlers are skipped. A crawler type without a public string Database
                // property is also skipped rather than raising an error.
                PropertyInfo databaseNameProperty = crawler != null ? TryGetDatabaseProperty(crawler) : null;

                // The property must also have a public getter, or the dynamic read below would
                // fail at run time.
                if (databaseNameProperty != null && databaseNameProperty.GetGetMethod() != null)
                {
                   // A dynamic read is used because IProviderCrawler does not declare Database. A
                   // null value is still added, so the set may hold one null entry.
                   string database = ((dynamic)crawler).Database;
                   associatedDatabases.Add(database);
                }
            }

            return associatedDatabases;
        }

        /// <summary>
        /// Tries to get the database property info from the crawler.
        /// </summary>
        /// <param name="p_Crawler">The crawler.</param>
        /// <returns>The property of the database name creator.</returns>
        private PropertyInfo TryGetDatabaseProperty(IProviderCrawler p_Crawler)
        {
            // The call asks for a property with exact string type and no index parameters. A
            // Database property of another type, or an indexer, gives null.
            return p_Crawler.GetType().GetProperty(DATABASE_PROPERTY_NAME, 
                BindingFlags.Instance | BindingFlags.Public, 
                null, typeof(string), 
                new Type[0], 
                null);
        }

        /// <summary>
        /// Creates the ces communication object.
        /// </summary>
        /// <param name="p_IndexConfiguration">The index configuration.</param>
        /// <param name="p_FieldNameTranslator">The field name translator.</param>
        /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
        /// <param name="p_IndexDatabaseProperties">The index database properties.</param>
        /// <param name="p_UrlUtilities">The URL utilities.</param>
        /// <param name="p_IndexDatabases">The index databases.</param>
        /// <returns>An initialized CES Communication.</returns>
        private IIndexCommunication CreateCESCommunication(AldevelIndexConfiguration p_IndexConfiguration,
            IFieldNameTranslator p_FieldNameTranslator,
            IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties,
            IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);
            Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);

            // The "as" cast gives null for any other configuration type, and the next line then
            // throws NullReferenceException, not a precondition error.
            AldevelDefaultIndexConfiguration indexConfiguration =
                p_IndexConfiguration as AldevelDefaultIndexConfiguration;

            // Initialize must run before CreateCommunication on the same factory. When FieldMap is
            // null, an empty AldevelFieldMapBase takes its place.
            indexConfiguration.IndexCommunicationFactory.Initialize(p_IndexConfiguration, p_FieldNameTranslator,
                p_FieldFetcherFactory, p_IndexDatabaseProperties, (IAldevelFieldMap) p_IndexConfiguration.FieldMap ?? 
                new AldevelFieldMapBase(),
                p_UrlUtilities, p_IndexDatabases);

            return indexConfiguration.IndexCommunicationFactory.CreateCommunication();
        }
    }
}
