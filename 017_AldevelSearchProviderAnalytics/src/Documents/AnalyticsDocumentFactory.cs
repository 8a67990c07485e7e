using System.Linq.Expressions;
using Sitecore.ContentSearch;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.Documents;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Log;
using Aldevel.Framework.CNL;
using System.Reflection;

namespace Aldevel.SearchProvider.Analytics.Documents
{
    /// <summary>
    /// Turns a raw Sitecore indexable into an indexable item by running the analytics builder steps
    /// in a fixed order.
    /// </summary>
    public class AnalyticsDocumentFactory : AbstractDocumentFactory
    {
        #region Static Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public AnalyticsDocumentFactory(IDocumentBuilderFactory p_DocumentBuilderFactory) : base(p_DocumentBuilderFactory)
        {
        }

        #endregion

        #region AbstractDocumentFactory Implementation

        public override AldevelIndexableItem CreateIndexableItem(IIndexable p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig)
        {
            s_Logger.TraceEntering("CreateIndexableItem");

            Precondition.NotNull(p_Indexable, () => p_Indexable);
            Precondition.NotNull(p_PipelineArgsFactory, () => p_PipelineArgsFactory);
            Precondition.NotNull(p_PropertyStoreConfig, () => p_PropertyStoreConfig);

            IDocumentBuilder builder = null;

            // If the build fails before the builder is assigned, builder is still null and the
            // return below throws a NullReferenceException.
            TryBuildDocument(() =>
            {
                IIndexableWrapper indexable = new IndexableWrapper(p_Indexable);

                builder = m_DocumentBuilderFactory.GetDocumentBuilder(indexable, p_PipelineArgsFactory, p_PropertyStoreConfig);

                // Ensure a unique URI is provided (Do this first in case the document throws an error)
                builder.AddAldevelUniqueUri();

                // Get all fields that are stored within the actual item 
                builder.AddItemFields();

                // Get any metadata from the item such as date created and date modified
                builder.AddMetadata();

                // Add any click through links for the final search results
                builder.AddLinks();

                // Add any permissions for the item
                builder.AddPermissions();

                // Add any special fields for the item
                builder.AddSpecialFields();
            }, p_Indexable);

            s_Logger.TraceExiting("CreateIndexableItem");

            return builder.Document;
        }

        #endregion
    }
}
