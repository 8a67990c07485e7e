/*
 * Builds admin modules that talk to an admin service on behalf of a named queue. The constructors
 * take the long-lived collaborators: a context, a pipeline runner, a license manager, a top-result
 * comparer and a key handler. The shorter constructors fill these in with default implementations.
 * Initialize must run next to store the index configuration, databases, name translator, fetcher
 * factory, database properties and field map. CreateAdminModule reads those stored values
 * directly. Each CreateAdminModule call wires a fresh set of handlers around the given client and
 * passes them, with the queue name and keys, to a new AdminModule.
 */
using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.ForeignKeys;
using Aldevel.AbstractLayer.License;
using Aldevel.AbstractLayer.RankingManagement;
using Aldevel.AbstractLayer.TopResults;
using Aldevel.AdminService;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.AbstractLayer.Communication.CES
{
    public class AdminModuleFactory : IAdminModuleFactory
    {
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ILicenseManager m_LicenseManager;
        private readonly ITopResultComparer m_TopResultComparer;
        private readonly ITopResultSitecoreKeyHandler m_TopResultSitecoreKeyHandler;

        /// <summary>
        /// These six fields stay null until Initialize assigns them, so Initialize has to run
        /// before CreateAdminModule, which dereferences several of them.
        /// </summary>
        private IFieldFetcherFactory m_FieldFetcherFactory;
        private IIndexDatabaseProperties m_IndexDatabaseProperties;
        private IFieldNameTranslator m_FieldNameTranslator;
        private AldevelIndexConfiguration m_Configuration;
        private IEnumerable<IDatabaseWrapper> m_IndexDatabases;
        private IAldevelFieldMap m_AldevelFieldMap;

        /// <summary>
        /// Chains to the context-only constructor with a SitecoreContextWrapper, which then
        /// supplies every other default.
        /// </summary>
        public AdminModuleFactory()
            : this(new SitecoreContextWrapper())
        {
        }

        /// <summary>
        /// Each factory built here gets its own pipeline runner, comparer and key handler. The
        /// license manager comes from LicenseManagerSingleton, so all factories built this way
        /// share that one instance.
        /// </summary>
        public AdminModuleFactory(ISitecoreContext p_SitecoreContext)
            : this(
                p_SitecoreContext, 
                new PipelineRunnerHandler(new PipelineRunner()),
                LicenseManagerSingleton.LicenseManager,
                new TopResults.TopResultComparer(new CommonTopResultHasher()),
                new TopResultSitecoreKeyHandler())
        {
        }

        public AdminModuleFactory(
            ISitecoreContext p_SitecoreContext,
            IPipelineRunnerHandler p_PipelineRunnerHandler,
            ILicenseManager p_LicenseManager,
            ITopResultComparer p_TopResultComparer,
            ITopResultSitecoreKeyHandler p_TopResultSitecoreKeyHandler)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_TopResultComparer, () => p_TopResultComparer);    

            m_SitecoreContext = p_SitecoreContext;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_LicenseManager = p_LicenseManager;
            m_TopResultComparer = p_TopResultComparer;
            m_TopResultSitecoreKeyHandler = p_TopResultSitecoreKeyHandler;
        }

        /// <summary>
        /// Kept for callers that still hold an IIndexPropertyStore.
        /// </summary>
        [Obsolete("Use \"Initialize(AldevelIndexConfiguration, IEnumerable{IDatabaseWrapper}, IFieldNameTranslator, IFieldFetcherFactory, IIndexDatabaseProperties, IAldevelFieldMap)\" instead.")]
        public void Initialize(
            AldevelIndexConfiguration p_Configuration,
            IEnumerable<IDatabaseWrapper> p_IndexDatabases,
            IFieldNameTranslator p_FieldNameTranslator,
            IFieldFetcherFactory p_FieldFetcherFactory,
            IIndexPropertyStore p_PropertyStore,
            IAldevelFieldMap p_AldevelFieldMap)
        {
            // Converts the property store into IIndexDatabaseProperties through
            // IndexDatabasePropertiesFactory, then delegates so both overloads go through the same
            // null checks and assignments.
            Initialize(
                p_Configuration,
                p_IndexDatabases,
                p_FieldNameTranslator,
                p_FieldFetcherFactory,
                new IndexDatabasePropertiesFactory().CreateIndexDatabaseProperties(p_PropertyStore),
                p_AldevelFieldMap);
        }

        /// <summary>
        /// Calling this again replaces all six values at once. Modules created after the call use
        /// the new values. Modules created before it keep the objects they were given at creation.
        /// </summary>
        public void Initialize(
            AldevelIndexConfiguration p_Configuration,
            IEnumerable<IDatabaseWrapper> p_IndexDatabases,
            IFieldNameTranslator p_FieldNameTranslator,
            IFieldFetcherFactory p_FieldFetcherFactory,
            IIndexDatabaseProperties p_IndexDatabaseProperties,
            IAldevelFieldMap p_AldevelFieldMap)
        {
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);
            Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
            Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);

            m_Configuration = p_Configuration;
            m_IndexDatabases = p_IndexDatabases;
            m_FieldNameTranslator = p_FieldNameTranslator;
            m_FieldFetcherFactory = p_FieldFetcherFactory;
            m_IndexDatabaseProperties = p_IndexDatabaseProperties;
            m_AldevelFieldMap = p_AldevelFieldMap;
        }

        public IAdminModule CreateAdminModule(string p_QueueName, IAdminServiceClient p_AdminServiceClient, IEncryptionKeys p_EncryptionKeys)
        {
            // The queue name is the only string argument, and it is checked with NotEmpty rather
            // than NotNull.
            Precondition.NotEmpty(p_QueueName, () => p_QueueName);
            Precondition.NotNull(p_AdminServiceClient, () => p_AdminServiceClient);
            Precondition.NotNull(p_EncryptionKeys, () => p_EncryptionKeys);

            // Nothing here is cached on the factory. Every call builds new handler instances bound
            // to the supplied client, including a fresh FieldsCacheHandler.
            IFacetItemsFetcher facetItemsFetcher = new FacetItemsFetcher(m_SitecoreContext);
            // The index name is read from the translator's IndexNamesBuilder at this moment and
            // passed as a plain value. A later change in what GetIndexName returns does not reach
            // a module that has already been built.
            IFieldsHandlerUtility fieldsHandlerUtility = new FieldsHandlerUtility(m_Configuration, m_IndexDatabases, m_FieldNameTranslator.IndexNamesBuilder.GetIndexName(), facetItemsFetcher, m_FieldFetcherFactory, m_FieldNameTranslator, m_AldevelFieldMap, m_PipelineRunnerHandler, new FieldsCacheHandler());
            FieldConfigConverter fieldConfigConverter = new FieldConfigConverter();
            IAdminModuleDocumentTypesSetHandler documentTypesSetHandler = new AdminModuleDocumentTypesSetHandler(p_AdminServiceClient);
            // The fields handler gets the batch size from the stored configuration, along with the
            // database properties set by Initialize.
            IAdminModuleFieldsHandler fieldsHandler = new AdminModuleFieldsHandler(fieldsHandlerUtility, fieldConfigConverter, m_IndexDatabaseProperties, p_AdminServiceClient, m_Configuration.FieldsBatchSize);
            IAdminModuleLicenseHandler licenseHandler = new AdminModuleLicenseHandler(p_AdminServiceClient, m_LicenseManager);
            // The ranking and foreign-key handlers share the same field name translator that
            // FieldsHandlerUtility and AdminModule receive.
            IAdminModuleRankingHandler rankingHandler = new AdminModuleRankingHandler(p_AdminServiceClient, m_FieldNameTranslator);
            IForeignKeysHandler foreignKeysHandler = new AdminModuleForeignKeysHandler(p_AdminServiceClient, m_FieldNameTranslator);
            IAdminModuleTopResultsHandler topResultsHandler = new AdminModuleTopResultsHandler(p_AdminServiceClient, m_TopResultComparer, m_TopResultSitecoreKeyHandler);
            // Unlike the handlers above, the URL utilities are fetched from UrlUtilitiesProvider
            // rather than constructed here.
            IUrlUtilities urlUtilities = UrlUtilitiesProvider.GetInstance();
            // The configuration and translator are passed both inside the handlers and directly to
            // AdminModule, so the module and its handlers work from the same instances.
            return new AdminModule(m_Configuration, p_QueueName, p_AdminServiceClient, documentTypesSetHandler, fieldsHandler, licenseHandler, rankingHandler, foreignKeysHandler, topResultsHandler, m_FieldNameTranslator, p_EncryptionKeys, urlUtilities);
        }
    }
}
