using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Security;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Configuration
{
    /// <summary>
    /// Contains all the relevant information concerning the connection to the IndexService Administration Web Service.
    /// </summary>
    public class AdminServiceConfiguration
    {
        #region Constants

        private const int DEFAULT_CES_PORT = 52800;
        private const int DEFAULT_CES_WEB_SERVICE_PORT = 52810;
        private const string DEFAULT_CES_MASTER_INFORMATION_ID = "default";
        private const string HTTPS_SCHEME = "https";

        #endregion

        /// <summary>
        /// Gets the instance of the <see cref="Binding"/> class used to communicate with the Administration Web Service.
        /// </summary>
        public Binding AdminServiceBinding
        {
            get
            {
                return CreateHttpBinding();
            }
        }
        
        /// <summary>
        /// Gets or sets the instance of the <see cref="EndpointAddress"/> class representing the local Content Extraction Service's endpoint address.
        /// </summary>
        /// <value>
        /// By default, the value is set to "http://localhost:80/AdminService" to specify the local machine. You can modify the value to set a Content Extraction Service (CES) located on a remote server in the presence of a load balancing framework.
        /// </value>
        public EndpointAddress AdminServiceEnpointAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the absolute URI of the local Content Extraction Service IndexService administration Web Service.
        /// </summary>
        /// <returns>A <see cref="String"/> representing the absolute URI of the local IndexService administration Web Service.</returns>
        public String AdminServiceUri
        {
            get
            {
                // Returns an empty string, never null, when no address is set.
                return (AdminServiceEnpointAddress != null && AdminServiceEnpointAddress.Uri != null) ? AdminServiceEnpointAddress.Uri.ToString() : "";
            }

            set
            {
                // new EndpointAddress throws on a null or malformed URI. Setting the URI does not
                // reset the cached m_IsSecured.
                AdminServiceEnpointAddress = new EndpointAddress(value);
            }
        }

        /// <summary>
        /// Gets or sets the instance of the <see cref="CesMasterInformation"/> class representing the local Content Extraction Service (CES) master's information.
        /// </summary>
        public CesMasterInformation CesMasterInformation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets whether the IndexService connection should be secured using TLS.
        /// </summary>
        public bool IsSecured
        {
            get
            {
                // Computed once from the URI at first read and cached. A later change to
                // AdminServiceUri or AdminServiceEnpointAddress is not reflected.
                if(!m_IsSecured.HasValue)
                {
                    m_IsSecured = AdminServiceUri.StartsWith(HTTPS_SCHEME);
                }
                return m_IsSecured.Value;
            }
        }

        /// <summary>
        /// Gets or sets the username to use to log into the IndexService Administration Web Service.
        /// </summary>
        public String Username
        {
            get { return m_Username; }
            set { m_Username = AldevelIndexConfigurationUtilities.TrimValue(value); }
        }

        /// <summary>
        /// Gets or sets the password to use to log into the IndexService Administration Web Service.
        /// </summary>
        public String Password
        {
            get { return m_Password; }
            set
            {
                // Values that fail to decrypt are kept as the trimmed plain text, with the given
                // message reported by SafeDecrypt.
                string passwordValue = AldevelIndexConfigurationUtilities.TrimValue(value);
                m_Password = m_Encrypter.SafeDecrypt(passwordValue, "An error occurred while decrypting the AdminServicePassword configuration element value. The element value will be used as is assuming it is unencrypted. You can encrypt this password by using the Admin Service Configuration wizard located at Control Panel > Aldevel Search > Configuration.");
            }
        }

        /// <summary>
        /// Gets or sets the value enabling TLS authentication to the IndexService Administration Web Service
        /// using an x.509 certificate.
        /// </summary>
        public string CertificateThumbprint
        {
            get { return m_CertificateThumbprint; }
            set { m_CertificateThumbprint = AldevelIndexConfigurationUtilities.TrimValue(value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdminServiceConfiguration"/> class with default values.
        /// </summary>
        /// <remarks>
        /// By default, the administration Web Service URI is set to the local machine at port 80 ("http://localhost:80/AdminService"). In the presence of load balancing, you can modify this value to point to a remote Content Extraction Service (CES).
        /// </remarks>
        public AdminServiceConfiguration() : this(new ConfigurationValueEncrypter())
        {

        }

        internal AdminServiceConfiguration(IConfigurationValueEncrypter p_ConfigurationValueEncrypter)
        {
            Precondition.NotNull(p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter);

            m_Encrypter = p_ConfigurationValueEncrypter;

            // Defaults: plain HTTP on localhost, plus a master with one CMF admin connection on
            // port 52800 and one HTTPS admin connection on port 52810.
            AdminServiceEnpointAddress = new EndpointAddress("http://localhost:80/AdminService");

            var masterAcceptedConnection = new CesAcceptedConnection() { ConnectionType = CesConnectionType.CMF, ConnectionComponent = CesComponentType.ADMIN, ConnectionPort = DEFAULT_CES_PORT };
			var masterHttpsAcceptedConnection = new CesAcceptedConnection() { ConnectionType = CesConnectionType.HTTPS, ConnectionComponent = CesComponentType.ADMIN, ConnectionPort = DEFAULT_CES_WEB_SERVICE_PORT };
			CesMasterInformation = new CesMasterInformation() { Id = DEFAULT_CES_MASTER_INFORMATION_ID, AcceptedConnections = new List<CesAcceptedConnection>() { masterAcceptedConnection, masterHttpsAcceptedConnection } };
        }

		public Int32 GetCommunicationHashCode()
		{
			// Depends only on the URI, so two configurations with the same URI give the same value
			// regardless of credentials.
			return (AdminServiceUri ?? "").GetHashCode();
		}

        /// <summary>
        /// A new binding is built on each AdminServiceBinding read. Message sizes and quotas are
        /// raised to Int32.MaxValue so large configuration payloads are not rejected, and both
        /// timeouts are 5 minutes.
        /// </summary>
        private Binding CreateHttpBinding()
        {
            return new BasicHttpBinding
            {  
				MaxReceivedMessageSize = Int32.MaxValue,
				MaxBufferSize = Int32.MaxValue,
				MaxBufferPoolSize = Int32.MaxValue,
				TransferMode = TransferMode.Buffered,
                ReceiveTimeout = new TimeSpan(0, TIMEOUT_MINUTES, 0),
                SendTimeout = new TimeSpan(0, TIMEOUT_MINUTES, 0),
                Security = CreateBindingSecurity(),
                ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas
                                                {
                                                    MaxStringContentLength = Int32.MaxValue,
                                                    MaxArrayLength = Int32.MaxValue
                                                }
            };
        }

        private BasicHttpSecurity CreateBindingSecurity()
        {
            var bindingSecurity = new BasicHttpSecurity()
            {
                Message = new BasicHttpMessageSecurity() { AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default }
            };

            // For https the binding uses Transport mode with no HTTP client credential. Otherwise
            // the mode stays at the BasicHttpSecurity default.
            if (IsSecured)
            {
                bindingSecurity.Mode = BasicHttpSecurityMode.Transport;
                bindingSecurity.Transport.ClientCredentialType = HttpClientCredentialType.None;
            }

            return bindingSecurity;
        }

        /// <summary>
        /// Constant representing the timeout specified in minutes, when retrieving or writing configuration through the IndexService Administration Web Service.
        /// </summary>
        private const Int32 TIMEOUT_MINUTES = 5;

        private readonly IConfigurationValueEncrypter m_Encrypter;

        private String m_Username;
        private String m_Password;
        private String m_CertificateThumbprint;

        private Nullable<bool> m_IsSecured;
    }
}
