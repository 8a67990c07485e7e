/*
 * Shared string constants: custom configuration file names, each paired with an example name,
 * configuration node paths, a ViewState key, a header key and a documentation link.
 */
namespace Aldevel.SearchProvider.Applications
{
    public static class ApplicationsConstants
    {
        /// <summary>
        /// The {0} is filled with an organization identifier, producing a fragment such as "#"
        /// followed by the identifier.
        /// </summary>
        public const string CLOUD_ADMIN_UI_BASE_ORGANIZATION_RELATIVE_PATH = "#{0}";
        public const string CLOUD_INDEX_COMMUNICATION_FACTORY_NODE_PATH = "aldevel/cloudPlatformCommunicationFactory";
        public const string CLOUD_ORGANIZATION_NAME_VIEW_STATE_KEY_NAME = "aldevelCloudOrganizationName";
        
        /// <summary>
        /// Each example file name below equals its custom name plus this extension.
        /// </summary>
        public const string EXAMPLE_CONFIG_FILE_EXTENSION = ".example";

        public const string CLOUD_PLATFORM_CLIENT_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.CloudPlatformClient.Custom.config";
        public const string CLOUD_PLATFORM_CLIENT_EXAMPLE_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.CloudPlatformClient.Custom.config.example";

        public const string SEARCH_PROVIDER_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.SearchProvider.Custom.config";
        public const string SEARCH_PROVIDER_EXAMPLE_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.SearchProvider.Custom.config.example";

        public const string REST_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.SearchProvider.Rest.Custom.config";
        public const string REST_EXAMPLE_CUSTOM_CONFIGURATION_FILE_NAME = "Aldevel.SearchProvider.Rest.Custom.config.example";

		public const string SHELL_FRAME_NAME = "Shell";

		public const string ALDEVEL_CONFIGURATION_NODE = "/sitecore/aldevel/defaultIndexConfiguration";

		/// <summary>
		/// The two element paths below sit under this section path, so changing the section path
		/// means changing them as well.
		/// </summary>
		public const string REST_ENDPOINT_CONFIGURATION_SECTION_PATH = "/sitecore/aldevel/restEndpointConfiguration";
		public const string REST_SEARCH_API_URI_CONFIGURATION_ELEMENT_PATH = "/sitecore/aldevel/restEndpointConfiguration/searchApiUri";
		public const string REST_ENDPOINT_CONFIGURATION_ELEMENT_PATH = "/sitecore/aldevel/restEndpointConfiguration/restEndpointPath";

        public const string NEXT_BUTTON_ORIGINAL_HEADER_SERVER_PROPERTIES_KEY = "next-header";

        public const string TROUBLESHOOTING_GUIDE_URL = "https://docs.vendor.example/troubleshooting-guide";
	}
}
