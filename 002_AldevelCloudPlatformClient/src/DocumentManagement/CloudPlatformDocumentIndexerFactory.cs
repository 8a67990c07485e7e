/*
 * Builds ICloudPlatformDocumentIndexer objects from two kinds of input: a fixed set of
 * collaborators held by the factory, and a cloud platform client and document factory supplied on
 * each call. The public constructor creates its own account, search query, poller, rebuild cleanup
 * and settings objects, then delegates to the internal constructor. That constructor checks every
 * dependency for null and stores it. Each CreateDocumentIndexer call asks the documents handler
 * factory for a handler built from the stored collaborators plus the two call arguments. It then
 * wraps that handler in a new CloudPlatformDocumentIndexer together with the Sitecore factory and
 * the field name translator.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Utils;

using Aldevel.CloudPlatformClient.CleanUpAfterRebuild;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;

using Aldevel.SearchServiceProvider.Rest;
using Aldevel.Framework;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
    /// <summary>
    /// Factory class for instantiating objects of type <see cref="ICloudPlatformDocumentIndexer"/>.
    /// </summary>
    public class CloudPlatformDocumentIndexerFactory : ICloudPlatformDocumentIndexerFactory
    {
        /// <summary>
        /// These fields are set once in the internal constructor and never reassigned. The same
        /// instances go into every handler and indexer this factory creates, so all of them share
        /// these objects.
        /// </summary>
        private readonly AldevelIndexConfiguration m_Configuration;
        private readonly ISitecoreFactory m_SitecoreFactory;
        /// <summary>
        /// Each indexer built in CreateDocumentIndexer uses this translator directly. Under the
        /// public constructor, the cleanup performer uses it as well. It is not passed to the
        /// documents handler factory.
        /// </summary>
        private readonly IFieldNameTranslator m_FieldNameTranslator;
        private readonly IAldevelFieldMap m_AldevelFieldMap;
        private readonly ICloudPlatformDocumentsHandlerFactory m_CloudPlatformDocumentsHandlerFactory;
        private readonly IThreadHandlerFactory m_ThreadHandlerFactory;
        private readonly IThreadHandlerUtility m_ThreadHandlerUtility;
        private readonly IThreadContextFactory m_ThreadContextFactory;
        private readonly IAccountFactory m_AccountFactory;
        private readonly ISearchQueryHelper m_SearchQueryHelper;
        private readonly IPollerFactory m_PollerFactory;
        /// <summary>
        /// When the public constructor builds this performer, it gets its own SearchQueryHelper and
        /// AldevelSettings instances, separate from the ones stored in m_SearchQueryHelper and
        /// m_AldevelSettings. It does share the same field name translator, thread handler factory
        /// and thread handler utility objects.
        /// </summary>
        private readonly ICleanUpIndexAfterRebuildPerformer m_CleanUpIndexAfterRebuildPerformer;
        private readonly IAldevelSettings m_AldevelSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudPlatformDocumentIndexerFactory"/> class.
        /// </summary>
        public CloudPlatformDocumentIndexerFactory(
            AldevelIndexConfiguration p_Configuration,
            ISitecoreFactory p_SitecoreFactory,
            IFieldNameTranslator p_FieldNameTranslator,
            IAldevelFieldMap p_AldevelFieldMap,
            ICloudPlatformDocumentsHandlerFactory p_CloudPlatformDocumentsHandlerFactory,
            IThreadHandlerFactory p_ThreadHandlerFactory,
            IThreadHandlerUtility p_ThreadHandlerUtility,
            IThreadContextFactory p_ThreadContextFactory
            )
            : this(
                p_Configuration,
                p_SitecoreFactory,
                p_FieldNameTranslator,
                p_AldevelFieldMap,
                p_CloudPlatformDocumentsHandlerFactory,
                p_ThreadHandlerFactory,
                p_ThreadHandlerUtility,
                p_ThreadContextFactory,
                new AccountFactory(),
                new SearchQueryHelper(new RestEndpointConfigurationFactory()),
                new PollerFactory(),
                new CleanUpIndexAfterRebuildPerformer(
                    new SearchQueryHelper(new RestEndpointConfigurationFactory()),
                    p_FieldNameTranslator,
                    p_ThreadHandlerFactory,
                    p_ThreadHandlerUtility,
                    new AldevelSettings(new SettingsWrapper())
                ),
                new AldevelSettings(new SettingsWrapper())
                )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudPlatformDocumentIndexerFactory"/> class.
        /// </summary>
        /// <param name="p_AccountFactory"><see cref="IAccountFactory"/>'s object to use.</param>
        /// <param name="p_SearchQueryHelper"><see cref="ISearchQueryHelper"/>'s object to use.</param>
        /// <param name="p_PollerFactory"><see cref="IPollerFactory"/>'s object to use.</param>
        internal CloudPlatformDocumentIndexerFactory
            (
                AldevelIndexConfiguration p_Configuration,
                ISitecoreFactory p_SitecoreFactory,
                IFieldNameTranslator p_FieldNameTranslator,
                IAldevelFieldMap p_AldevelFieldMap,
                ICloudPlatformDocumentsHandlerFactory p_CloudPlatformDocumentsHandlerFactory,
                IThreadHandlerFactory p_ThreadHandlerFactory,
                IThreadHandlerUtility p_ThreadHandlerUtility,
                IThreadContextFactory p_ThreadContextFactory,
                IAccountFactory p_AccountFactory,
                ISearchQueryHelper p_SearchQueryHelper,
                IPollerFactory p_PollerFactory,
                ICleanUpIndexAfterRebuildPerformer p_CleanUpIndexAfterRebuildPerformer,
                IAldevelSettings p_AldevelSettings
            )
        {
            // All thirteen dependencies are checked before any field is assigned. The public
            // constructor's own objects are created with new and are never null, so through that
            // path only its eight caller-supplied arguments can fail these checks.
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
            Precondition.NotNull(p_CloudPlatformDocumentsHandlerFactory, () => p_CloudPlatformDocumentsHandlerFactory);
            Precondition.NotNull(p_ThreadHandlerFactory, () => p_ThreadHandlerFactory);
            Precondition.NotNull(p_ThreadHandlerUtility, () => p_ThreadHandlerUtility);
            Precondition.NotNull(p_ThreadContextFactory, () => p_ThreadContextFactory);
            Precondition.NotNull(p_AccountFactory, () => p_AccountFactory);
            Precondition.NotNull(p_SearchQueryHelper, () => p_SearchQueryHelper);
            Precondition.NotNull(p_PollerFactory, () => p_PollerFactory);
            Precondition.NotNull(p_CleanUpIndexAfterRebuildPerformer, () => p_CleanUpIndexAfterRebuildPerformer);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_Configuration = p_Configuration;
            m_SitecoreFactory = p_SitecoreFactory;
            m_FieldNameTranslator = p_FieldNameTranslator;
            m_AldevelFieldMap = p_AldevelFieldMap;
            m_CloudPlatformDocumentsHandlerFactory = p_CloudPlatformDocumentsHandlerFactory;
            m_ThreadHandlerFactory = p_ThreadHandlerFactory;
            m_ThreadHandlerUtility = p_ThreadHandlerUtility;
            m_ThreadContextFactory = p_ThreadContextFactory;
            m_AccountFactory = p_AccountFactory;
            m_SearchQueryHelper = p_SearchQueryHelper;
            m_PollerFactory = p_PollerFactory;
            m_CleanUpIndexAfterRebuildPerformer = p_CleanUpIndexAfterRebuildPerformer;
            m_AldevelSettings = p_AldevelSettings;
        }

        /// <summary>
        /// Creates a new <see cref="ICloudPlatformDocumentIndexer"/>'s object.
        /// </summary>
        public ICloudPlatformDocumentIndexer CreateDocumentIndexer(
            ICloudPlatformClient p_CloudPlatformClient,
            ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory
            )
        {
            // Only the two per-call arguments are checked here, because the stored dependencies
            // were already checked at construction.
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            Precondition.NotNull(p_CloudIndexableDocumentFactory, () => p_CloudIndexableDocumentFactory);

            // A documents handler is requested on every call. The client and document factory
            // passed in are the only inputs that differ between calls; everything else comes from
            // the fields, including the thread, account, query, poller, cleanup and settings
            // objects.
            ICloudPlatformDocumentsHandler l_DocumentsHandler =
                m_CloudPlatformDocumentsHandlerFactory.CreateDocumentsHandler(
                    m_Configuration,
                    m_AldevelFieldMap,
                    p_CloudPlatformClient,
                    p_CloudIndexableDocumentFactory,
                    m_ThreadHandlerFactory,
                    m_ThreadHandlerUtility,
                    m_ThreadContextFactory,
                    m_AccountFactory,
                    m_SearchQueryHelper,
                    m_PollerFactory,
                    m_CleanUpIndexAfterRebuildPerformer,
                    m_AldevelSettings
                    );
            // The indexer receives only the Sitecore factory, the field name translator and the
            // handler. Every other collaborator reaches it through the handler.
            return new CloudPlatformDocumentIndexer(m_SitecoreFactory, m_FieldNameTranslator, l_DocumentsHandler);
        }
    }
}
