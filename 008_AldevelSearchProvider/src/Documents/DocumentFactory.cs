/*
 * Builds an AldevelIndexableItem from a Sitecore IIndexable. It wraps the indexable, gets a
 * builder from the injected builder factory, and calls the builder's Add steps in a fixed
 * sequence. Analytics fields are added only when analytics are enabled at the time of the call.
 * The whole build runs through the base class's TryBuildDocument together with the original
 * indexable, and the result is the builder's Document.
 */
using System;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
    /// <summary>
    ///     This factory create the Aldevel document from the Sitecore <see cref="IIndexable" />.
    /// </summary>
    public class DocumentFactory : AbstractDocumentFactory
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Consulted on every CreateIndexableItem call to decide whether analytics fields are
        /// added.
        /// </summary>
        private readonly IAnalyticsHelper m_AnalyticsHelper;

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="p_AnalyticsHelper" /> cannot be null</exception>
        public DocumentFactory(IDocumentBuilderFactory p_DocumentBuilderFactory, IAnalyticsHelper p_AnalyticsHelper) : base(p_DocumentBuilderFactory)
        {
            s_Logger.TraceEntering("DocumentFactory");
            Precondition.NotNull(p_AnalyticsHelper, () => () => p_AnalyticsHelper);
                         
            m_AnalyticsHelper = p_AnalyticsHelper;
            s_Logger.TraceExiting("DocumentFactory");
        }

        /// <summary>
        ///     Creates the indexable item.
        /// </summary>
        /// <param name="p_Indexable">The p_indexable.</param>
        /// <param name="p_PipelineArgsFactory">The factory responsible for creating the PipelineArgs.</param>
        /// <param name="p_PropertyStoreConfig">The property store configuration</param>
        /// <returns>The document built from the indexable.</returns>
        public override AldevelIndexableItem CreateIndexableItem(IIndexable p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig)
        {
            s_Logger.TraceEntering("CreateIndexableItem");
            Precondition.NotNull(p_Indexable, () => () => p_Indexable);
            Precondition.NotNull(p_PipelineArgsFactory, () => () => p_PipelineArgsFactory);
            Precondition.NotNull(p_PropertyStoreConfig, () => () => p_PropertyStoreConfig);
            // Declared outside the lambda so the builder assigned inside it is still reachable for
            // returning its Document after TryBuildDocument.
            IDocumentBuilder documentBuilder = null;

            TryBuildDocument(() =>
            {
                // The builder factory works on the wrapper type, so each call wraps the raw
                // indexable first.
                IIndexableWrapper l_IndexableWrapper = new IndexableWrapper(p_Indexable);
                documentBuilder = m_DocumentBuilderFactory.GetDocumentBuilder(l_IndexableWrapper, p_PipelineArgsFactory, p_PropertyStoreConfig);
                // The steps run in this order on one builder: unique URI, item fields, binary
                // data, workflow state, metadata, permissions, links, special fields, computed
                // fields, then optionally analytics.
                documentBuilder.AddAldevelUniqueUri();
                documentBuilder.AddItemFields();
                documentBuilder.AddBinaryData();
                documentBuilder.AddWorkFlowState();
                documentBuilder.AddMetadata();
                documentBuilder.AddPermissions();
                documentBuilder.AddLinks();
                documentBuilder.AddSpecialFields();
                documentBuilder.AddComputedFields();
                // Checked per document, so a change in analytics state affects documents built
                // afterwards.
                if (m_AnalyticsHelper.AreAnalyticsEnabled())
                {
                    documentBuilder.AddAnalyticsFields();
                }
            }, p_Indexable);

            s_Logger.TraceExiting("CreateIndexableItem");
            return documentBuilder.Document;
        }
    }
}
