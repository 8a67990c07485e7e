using System.Collections.Generic;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Security;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClient.DocumentManagement.Permissions;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;

namespace Aldevel.CloudPlatformClient.Configuration
{
    /// <summary>
    ///     Configuration object containing dependencies relative to communication within a aldevel cloud platform context.
    /// </summary>
    public class CloudCommunicationConfiguration
    {
        /// <summary>
        /// Once set, later Initialize calls do nothing, so properties left null after the first
        /// call stay null.
        /// </summary>
        private bool m_IsInitialized = false;

        /// <summary>
        ///     Gets or sets the cloud platform client factory.
        /// </summary>
        public ICloudPlatformClientFactory CloudPlatformClientFactory { get; set; }

        /// <summary>
        ///     Gets or sets the compressed stream handler for use in cloud item and item's media compression before upload.
        /// </summary>
        public ICompressedStreamHandler CompressedStreamHandler { get; set; }

        /// <summary>
        ///     Gets or sets the aldevel indexable item helper for cloud item level communication.
        /// </summary>
        public IAldevelIndexableItemHelper AldevelIndexableItemHelper { get; set; }

        /// <summary>
        ///     Gets or sets the job utilities for background task management.
        /// </summary>
        public IJobUtilities JobUtilities { get; set; }

        /// <summary>
        /// Gets or sets the permissions provider factory.
        /// </summary>
        public IPermissionsProviderFactory PermissionsProviderFactory { get; set; }

        /// <summary>
        ///     Gets or sets the security model mapper from search provider security declaration to cloud security declaration
        ///     objects.
        /// </summary>
        public ISecurityModelMapper<IList<CloudPermissionLevel>> SecurityModelMapper { get; set; }

        /// <summary>
        ///     Gets or sets the Sitecore factory.
        /// </summary>
        public ISitecoreFactory SitecoreFactory { get; set; }

        /// <summary>
        /// Gets or sets the cloud indexable document factory.
        /// </summary>
        public ICloudIndexableDocumentFactory CloudIndexableDocumentFactory { get; set; }


        /// <summary>
        ///     Initializes dependencies not already set.
        /// </summary>
        public void Initialize()
        {
            // Only properties still null are filled, so dependencies assigned before this call,
            // such as test doubles, are kept.
            if (!m_IsInitialized)
            {
                if (CloudPlatformClientFactory == null)
                {
                    CloudPlatformClientFactory = new CloudPlatformClientFactory();
                }
                if (CompressedStreamHandler == null)
                {
                    CompressedStreamHandler = new CompressedStreamHandler();
                }
                if (AldevelIndexableItemHelper == null)
                {
                    AldevelIndexableItemHelper = new AldevelIndexableItemHelper();
                }
                if (JobUtilities == null)
                {
                    JobUtilities = new JobUtilities();
                }
                if (PermissionsProviderFactory == null)
                {
                    PermissionsProviderFactory = new PermissionsProviderFactory();
                }
                if (SecurityModelMapper == null)
                {
                    SecurityModelMapper = new CloudSecurityMapper();
                }
                if (SitecoreFactory == null)
                {
                    SitecoreFactory = new SitecoreFactoryWrapper();
                }
                // CloudIndexableDocumentFactory gets no default here, so it stays null unless
                // assigned by the caller.
                m_IsInitialized = true;
            }
        }
    }
}
