/*
 * Creates one AnalyticsDocumentBuilder for each indexable. It passes the shared dependencies held
 * by the base factory together with the pipeline-args factory and property store config given on
 * each call. The builder caches its URI for a single indexable, so a new one is made on every call
 * rather than reused. Each builder gets its own SitecoreFactoryWrapper, which it uses to reach the
 * core database for permissions.
 */
using System.Linq.Expressions;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.Analytics.Fields;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Documents;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Log;
using Aldevel.Framework.CNL;
using System.Reflection;

namespace Aldevel.SearchProvider.Analytics.Documents
{
    public class AnalyticsDocumentBuilderFactory : AbstractDocumentBuilderFactory
    {
        #region Static Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public AnalyticsDocumentBuilderFactory(IFieldReaderFactory p_FieldReaderFactory, IFieldConfigurationFactory p_FieldConfigurationFactory, IItemLinkFactory p_ItemLinkFactory, IAccessRulesHierarchyFactory p_AccessRulesHierarchyFactory, IPipelineRunnerHandler p_PipelineRunnerHandler, AldevelIndexConfiguration p_Configuration)
            : base(p_FieldReaderFactory, p_FieldConfigurationFactory, p_ItemLinkFactory, p_AccessRulesHierarchyFactory, p_PipelineRunnerHandler, p_Configuration)
        {
        }

        #endregion

        #region AbstractDocumentBuilderFactory Implementation

        public override IDocumentBuilder GetDocumentBuilder(IIndexableWrapper p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig)
        {
            s_Logger.TraceEntering("GetDocumentBuilder");

            // Null arguments are rejected before anything is constructed; the tracing exit is not
            // reached in that case.
            Precondition.NotNull(p_Indexable, () => p_Indexable);
            Precondition.NotNull(p_PipelineArgsFactory, () => p_PipelineArgsFactory);
            Precondition.NotNull(p_PropertyStoreConfig, () => p_PropertyStoreConfig);

            // Builders keep per-indexable state (the cached URI), so each call gets a fresh
            // instance.
            IDocumentBuilder docBuilder = new AnalyticsDocumentBuilder(p_Indexable, m_FieldReaderFactory, m_FieldConfigurationFactory, m_ItemLinkFactory, m_AccessRulesHierarchyFactory, m_PipelineRunnerHandler, p_PipelineArgsFactory, new SitecoreFactoryWrapper(), m_Configuration, p_PropertyStoreConfig);

            s_Logger.TraceExiting("GetDocumentBuilder");

            return docBuilder;
        }

        #endregion
    }
}
