/*
 * Holds the replaceable services used for queue and admin service communication, and fills any
 * left null with a default instance on the first Initialize call. Callers may assign their own
 * implementations through the setters before Initialize, and those are kept. After the first call,
 * a flag makes later calls do nothing, so a property set to null afterwards stays null, and a
 * different configuration passed later is ignored.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Security;
using Aldevel.AbstractLayer.Communication.Queue;
using Aldevel.AbstractLayer.Communication.Queue.Security;
using Aldevel.AbstractLayer.Communication.Queue.MessageDefinition;
using Aldevel.AdminService;
using Aldevel.Connectors.Utilities.Compression;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.Framework;

namespace Aldevel.AbstractLayer.Communication.CES
{
    public class CesCommunicationConfiguration
    {
        public IAdminModuleFactory AdminModuleFactory { get; set; }
        public IAdminServiceClientFactory AdminServiceClientFactory { get; set; }
        public ICompressedStreamHandler CompressedStreamHandler { get; set; }
        public IAldevelIndexableItemHelper AldevelIndexableItemHelper { get; set; }
        public IAldevelSettings AldevelSettings { get; set; }
        public IEncrypterFactory EncrypterFactory { get; set; }
        public IJobUtilities JobUtilities { get; set; }
        public IPermissionsProviderFactory PermissionsProviderFactory { get; set; }
        public IRabbitMqConnectionFactory RabbitMqConnectionFactory { get; set; }
        public ISecurityModelMapper<SerializablePermissions> SecurityModelMapper { get; set; }
        public ISerializer Serializer { get; set; } 
        public ISitecoreFactory SitecoreFactory { get; set; }
        public IUrlUtilities UrlUtilities { get; set; }

        public void Initialize(AldevelIndexConfiguration p_Configuration)
        {
            if (!m_IsInitialized)
            {
                if (AdminModuleFactory == null)
                {
                    // The default admin module factory is built with a new context wrapper. Its
                    // own Initialize still has to be called before it can create modules.
                    AdminModuleFactory = new AdminModuleFactory(new SitecoreContextWrapper());
                }

                if (AdminServiceClientFactory == null)
                {
                    AdminServiceClientFactory = new AdminServiceClientFactory();
                }

                if (CompressedStreamHandler == null)
                {
                    CompressedStreamHandler = new CompressedStreamHandler();
                }

                if (AldevelSettings == null)
                {
                    AldevelSettings = new AldevelSettings(new SettingsWrapper());
                }

                if (AldevelIndexableItemHelper == null)
                {
                    AldevelIndexableItemHelper = new AldevelIndexableItemHelper();
                }

                // AldevelSettings must be set before this point, because the default encrypter
                // factory is built from it.
                if (EncrypterFactory == null)
                {
                    EncrypterFactory = new EncrypterFactory(AldevelSettings);
                }

                if (JobUtilities == null)
                {
                    JobUtilities = new JobUtilities();
                }

                if (PermissionsProviderFactory == null)
                {
                    PermissionsProviderFactory = new PermissionsProviderFactory();
                }

                if (RabbitMqConnectionFactory == null)
                {
                    // This is the only use of the configuration argument. The default connection
                    // factory is bound to its QueueUri, so when a factory was assigned beforehand,
                    // the URI is never read.
                    RabbitMqConnectionFactory = new RabbitMqConnectionFactory(p_Configuration.QueueUri);
                }

                if (Serializer == null)
                {
                    Serializer = new XMLSerializer();
                }
                
                if (SecurityModelMapper == null)
                {
                    SecurityModelMapper = new QueueSecuritiesMapper();
                }

                if (SitecoreFactory == null)
                {
                    SitecoreFactory = new SitecoreFactoryWrapper();
                }

                if (UrlUtilities == null)
                {
                    // The same provider is what AdminModuleFactory uses for each module it
                    // creates.
                    UrlUtilities = UrlUtilitiesProvider.GetInstance();
                }

                // The flag is set only after every default is assigned. If a constructor above
                // throws, the flag stays false, and the next call keeps the defaults already
                // created and retries only the remaining null ones.
                m_IsInitialized = true;
            }
        }

        /// <summary>
        /// False until the first Initialize completes, and nothing here resets it.
        /// </summary>
        private bool m_IsInitialized;
    }
}
