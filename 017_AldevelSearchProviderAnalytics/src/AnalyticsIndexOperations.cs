/*
 * Implements the index operations for analytics documents. Initialize wires a fresh field reader
 * factory, field configuration factory, link factory and access-rule factory into an
 * AnalyticsDocumentBuilderFactory, and stores the resulting AnalyticsDocumentFactory in the
 * inherited m_DocumentFactory, so it must run before Update uses that factory. Update checks its
 * arguments and hands them to the inherited UpdateDocuments. Delete turns the indexable into a
 * clickable URI through the injected link factory and removes that URI from the update context.
 */
using System.Reflection;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Analytics.Documents;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Sitecore.ContentSearch;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Analytics
{
    public class AnalyticsIndexOperations : AbstractIndexOperations
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Link factory from the constructor; only Delete uses it, while Initialize builds its own
        /// AnalyticsLinkFactory for the document builders.
        /// </summary>
        private readonly IItemLinkFactory m_ItemLinkFactory;

        public AnalyticsIndexOperations(IPipelineRunnerHandler p_PipelineRunnerHandler, IItemLinkFactory p_ItemLinkFactory)
            : base(p_PipelineRunnerHandler)
        {
            Precondition.NotNull(() => p_ItemLinkFactory);

            m_ItemLinkFactory = p_ItemLinkFactory;
        }

        public override void Delete(IIndexable p_Indexable, IProviderUpdateContext p_Context)
        {
            s_Logger.TraceEntering("Delete");
            Precondition.NotNull(() => p_Indexable);
            Precondition.NotNull(() => p_Context);

            // Contexts that are not an AbstractProviderUpdateContext are ignored, so nothing is
            // deleted for them and no error is raised.
            if (p_Context is AbstractProviderUpdateContext)
            {
                var costumeContext = (AbstractProviderUpdateContext)p_Context;
                // The document to remove is identified by the clickable URI that the link factory
                // computes for the wrapped indexable.
                costumeContext.Delete(m_ItemLinkFactory.GetClickableUri(new IndexableWrapper(p_Indexable)));
            }

            s_Logger.TraceExiting("Delete");
        }

        public override void Initialize(AldevelIndexConfiguration p_Configuration, IBinaryDataPropertiesWriter p_BinaryDataPropertiesWriter)
        {
            s_Logger.TraceEntering("Initialize");
            Precondition.NotNull(() => p_Configuration);

            // A separate link factory from m_ItemLinkFactory, used only by the document builders.
            IItemLinkFactory itemLinkFactory = new AnalyticsLinkFactory();
            FieldReaderFactory fieldReaderFactory = new FieldReaderFactory(p_Configuration.FieldReaders);
            IFieldConfigurationFactory fieldConfigurationFactory = new FieldConfigurationFactory(p_Configuration);
            IAccessRulesHierarchyFactory accessRulesHierarchyFactory = new AccessRulesHierarchyFactory(new IndexableAccountFactory());

            IDocumentBuilderFactory documentBuilderFactory = new AnalyticsDocumentBuilderFactory(fieldReaderFactory
                                                                                  , fieldConfigurationFactory
                                                                                  , itemLinkFactory
                                                                                  , accessRulesHierarchyFactory
                                                                                  , m_PipelineRunnerHandler
                                                                                  , p_Configuration);
            // Stored in the inherited field, replacing any document factory from an earlier
            // Initialize call.
            m_DocumentFactory = new AnalyticsDocumentFactory(documentBuilderFactory);

            s_Logger.TraceExiting("Initialize");
        }

        public override void Update(IIndexable p_Indexable, IProviderUpdateContext p_Context, ProviderIndexConfiguration p_IndexConfiguration)
        {
            s_Logger.TraceEntering("Update");
            Precondition.NotNull(() => p_Indexable);
            Precondition.NotNull(() => p_Context);
            Precondition.NotNull(() => p_IndexConfiguration);

            UpdateDocuments(p_Context, p_Indexable, p_IndexConfiguration);

            s_Logger.TraceExiting("Update");
        }
    }
}
