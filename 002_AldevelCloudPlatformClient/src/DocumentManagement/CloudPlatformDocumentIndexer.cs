/*
 * Routes a repository item to the cloud documents handler, either deleting it or adding it under
 * the source name from the index names builder and a computed URI. Rebuild start and stop calls
 * and identity cache clearing are passed straight through to the same handler.
 */
using System.Reflection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Communication.Index;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
    public class CloudPlatformDocumentIndexer : ICloudPlatformDocumentIndexer
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly IFieldNameTranslator m_FieldNameTranslator;
        private readonly IIndexNamesBuilder m_IndexNamesBuilder;
        private readonly ICloudPlatformDocumentsHandler m_CloudPlatformDocumentsHandler;

        public CloudPlatformDocumentIndexer(ISitecoreFactory p_SitecoreFactory, IFieldNameTranslator p_FieldNameTranslator, ICloudPlatformDocumentsHandler p_CloudPlatformDocumentsHandler)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_CloudPlatformDocumentsHandler, () => p_CloudPlatformDocumentsHandler);

            m_SitecoreFactory = p_SitecoreFactory;
            m_FieldNameTranslator = p_FieldNameTranslator;
            // The names builder is taken from the translator once, at construction, and reused for
            // every push.
            m_IndexNamesBuilder = p_FieldNameTranslator.IndexNamesBuilder;
            m_CloudPlatformDocumentsHandler = p_CloudPlatformDocumentsHandler;
        }

        public void ClearIdentityExistenceCache()
        {
            m_CloudPlatformDocumentsHandler.ClearIdentityExistenceCache();
        }

        public void StartRebuild(RebuildContext p_Context)
        {
            s_Logger.TraceEntering("StartRebuild");
            Precondition.NotNull(p_Context, () => p_Context);

           m_CloudPlatformDocumentsHandler.StartRebuild(p_Context);

            s_Logger.TraceExiting("StartRebuild");
        }

        public void StopRebuild(RebuildContext p_Context)
        {
            s_Logger.TraceEntering("StopRebuild");
            Precondition.NotNull(p_Context, () => p_Context);

            m_CloudPlatformDocumentsHandler.StopRebuild(p_Context);

            s_Logger.TraceExiting("StopRebuild");
        }
        
        /// <summary>
        /// The item must be non-null and the database name non-empty. A fresh REST endpoint
        /// configuration factory is created on every push but used only on the delete path.
        /// </summary>
        public void PushDocument(AldevelIndexableItem p_Document, string p_DatabaseName)
        {
            s_Logger.TraceEntering("PushDocument");
            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

            var sourceName = m_IndexNamesBuilder.BuildSourceName();
            string uri = GetDocumentUri(p_Document, p_DatabaseName);
            IRestEndpointConfigurationFactory restEndpointConfigurationFactory = new RestEndpointConfigurationFactory();

            // Deletion also needs the field name translator and the endpoint factory, while
            // addition needs only the item, source name and URI.
            if (p_Document.IsDeletedItem)
            {
                m_CloudPlatformDocumentsHandler.DeleteDocument(p_Document, sourceName, uri, m_FieldNameTranslator, restEndpointConfigurationFactory);
            }
            else
            {
                m_CloudPlatformDocumentsHandler.AddDocument(p_Document, sourceName, uri);
            }

            s_Logger.TraceExiting("PushDocument");
        }

        /// <summary>
        /// An item that carries a non-empty Uri keeps it. Otherwise, a URI is built from an
        /// AldevelId over the item's identifier and its database.
        /// </summary>
        private string GetDocumentUri(AldevelIndexableItem p_Document, string p_DatabaseName)
        {
            string retVal;

            if (!string.IsNullOrEmpty(p_Document.Uri))
            {
                retVal = p_Document.Uri;
            }
            else
            {
                // A null or empty database name falls back to the database named "master".
                IDatabaseWrapper database = string.IsNullOrEmpty(p_DatabaseName)
                    ? m_SitecoreFactory.GetDatabase("master")
                    : m_SitecoreFactory.GetDatabase(p_DatabaseName);
                
                // A deleted item with no UniqueId falls back to its Id, and every other item uses
                // UniqueId.
                retVal = new AldevelId((p_Document.IsDeletedItem && p_Document.UniqueId == null) ? p_Document.Id : p_Document.UniqueId, database).ToUri().ToString();
            }

            return retVal;
        }
    }
}
