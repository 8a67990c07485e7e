using System;
namespace Aldevel.Framework.Configuration
{
    /// <summary>
    /// Contains string constants commonly used in the Aldevel For Sitecore context.
    /// </summary>
	public static class CESConstants
	{
		/// <summary>
		/// The name of a typical parameter used when specifying an Active Directory token source.
		/// </summary>
		public const String ACTIVE_DIRECTORY_SECURITY_PROVIDER_PARAMETER_NAME = "ActiveDirectorySecurityProvider";

		/// <summary>
		/// The security provider name assigned to the security provider by default.
		/// </summary>
		public const String ACTIVE_DIRECTORY_SECURITY_PROVIDER_NAME = "Active Directory";

		/// <summary>
		/// The security provider type name of typical security providers requiring Active Directory authentication.
		/// </summary>
		public const String ACTIVE_DIRECTORY_SECURITY_PROVIDER_TYPE_NAME = "Active Directory";

		/// <summary>
		/// The inherited name of security providers created for indexing email messages when using the extended security feature.
		/// </summary>
        public const String CLOUD_SECURITY_PROVIDER_NAME_PREFIX = "Expanded";

		/// <summary>
		/// The description of a document types set created for a typical Sitecore source.
		/// </summary>
		public const String DEFAULT_DOCUMENT_TYPES_SET_DESCRIPTION = "Document types set used for Sitecore sources.";

		/// <summary>
		/// The name of a document types set created for a typical Sitecore source.
		/// </summary>
		public const String DEFAULT_DOCUMENT_TYPES_SET_NAME = "Sitecore Search Provider Document Types Set";

        /// <summary>
        /// The name of the default user under which licenses registered in the free for Sitecore edition appear.
        /// </summary>
        public const String DEFAULT_FREE_EDITION_LICENSE_USER_NAME = "Aldevel for Sitecore Free Version User";

        /// <summary>
        /// The name of the legacy user under which licenses registered in the free for Sitecore edition appear.
        /// </summary>
        public const String LEGACY_FREE_EDITION_LICENSE_USER_NAME = "Sitecore Free Version User";

		/// <summary>
		/// The starting address of the local drive on which the crawled content is stored.
		/// </summary>
		public const String DEFAULT_STARTING_ADDRESS = "*";

		/// <summary>
		/// The name of a typical parameter used when specifying an encryption key source.
		/// </summary>
		public const String ENCRYPTION_KEY_INITIALISATION_VECTOR_SOURCE_PARAMETER_NAME = "UrlEncodedEncryptionInitialisationVector";

		/// <summary>
		/// The name of a typical parameter used when specifying an encryption key source.
		/// </summary>
		public const String ENCRYPTION_KEY_SOURCE_PARAMETER_NAME = "UrlEncodedEncryptionKey";

		/// <summary>
		/// The name of a typical legacy field set in a Sitecore source.
		/// </summary>
		public const String FIELD_SET_NAME = "Field set";

		/// <summary>
		/// The file name for the queue crawler.
		/// </summary>
		public const String QUEUE_CRAWLER_DLL_NAME = "Aldevel.CES.CustomCrawlers.Queue.dll";

		/// <summary>
		/// The name of the queue crawler.
		/// </summary>
		public const String QUEUE_CRAWLER_NAME = "Queue crawler";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_BINARY_DATA_FETCHER_ASSEMBLY_NAME_PARAMETER_NAME = "BinaryDataFetcherAssemblyName";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_BINARY_DATA_FETCHER_TYPE_NAME_PARAMETER_NAME = "BinaryDataFetcherTypeName";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
        public const String QUEUE_BINARY_DATA_FETCHER_WEB_SERVICE_PASSWORD_PARAMETER_NAME = "BinaryDataWebServicePassword";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_BINARY_DATA_FETCHER_WEB_SERVICE_URI_PARAMETER_NAME = "BinaryDataWebServiceUri";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_BINARY_DATA_FETCHER_WEB_SERVICE_USERNAME_PARAMETER_NAME = "BinaryDataWebServiceUsername";

		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_NAME_PARAMETER_NAME = "QueueName";
		
		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_TIMEOUT_PARAMETER_NAME = "QueueTimeout";
		
		/// <summary>
		/// The default value for queue crawler property.
		/// </summary>
		public const String QUEUE_TIMEOUT_PARAMETER_VALUE = "1";
		
		/// <summary>
		/// The name of a typical parameter used when specifying a queue crawler property.
		/// </summary>
		public const String QUEUE_URI_PARAMETER_NAME = "QueueUri";

		/// <summary>
		/// The name of a typical parameter used when specifying a Sitecore security provider.
		/// </summary>
		public const String SECURITY_PROVIDER_PARAMETER_NAME = "SecurityProvider";

		/// <summary>
		/// The security provider type name of typical Sitecore security providers.
		/// </summary>
		public const String SECURITY_PROVIDER_TYPE_NAME = "Sitecore";

		/// <summary>
		/// The name of a typical parameter used when specifying the URL of a Sitecore source's Web site.
		/// </summary>
		public const String SERVER_URL_PARAMETER_NAME = "ServerUrl";

		/// <summary>
		/// The inherited name of security providers created for indexing Sitecore item.
		/// </summary>
		public const String SITECORE_ADMIN_USER_NAME_PREFIX = "Sitecore Admin";

		/// <summary>
		/// The file name for the Sitecore security providers.
		/// </summary>
		public const String SITECORE_SECURITY_PROVIDER_DLL_NAME = "Aldevel.CES.CustomCrawlers.Sitecore2.dll";

		/// <summary>
		/// The inherited name of security providers created for indexing Sitecore items.
		/// </summary>
		public const String SITECORE_SECURITY_PROVIDER_NAME_PREFIX = "Sitecore Security Provider";

		/// <summary>
		/// The name of a typical parameter used when specifying the targeted database of a Sitecore source.
		/// </summary>
		public const String TARGET_SITE_PARAMETER_NAME = "TargetSite";

		/// <summary>
		/// The name of a typical parameter used when specifying the user identity of a Sitecore source.
		/// </summary>
		public const String USER_IDENTITY_PARAMETER_NAME = "UserIdentity";

        /// <summary>
        /// The name of a typical parameter used when specifying whether or not to expand users.
        /// </summary>
        public const String EXPAND_USERS_PARAMETER_NAME = "ExpandUsers";

	}
}
