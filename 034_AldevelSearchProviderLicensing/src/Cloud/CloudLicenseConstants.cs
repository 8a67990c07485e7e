/*
 * Holds the fixed strings for calling the cloud platform: the authorization header prefix, where
 * its configuration sits in the XML config, an example config file path, and REST path formats.
 */
#region
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    [UsedImplicitly]
    public static class CloudLicenseConstants
    {
        #region Public fields

        /// <summary>
        /// Ends in a space, so a token joined directly after it comes out as "Bearer token".
        /// </summary>
        public const string AUTHORIZATION_HEADER_PREFIX = "Bearer ";
        public const string CLOUD_PLATFORM_CONFIGURATION_XML_NODE_NAME = "cloudPlatformConfiguration";

        public const string CLOUD_PLATFORM_CONFIGURATION_EXAMPLE_FILE_PATH =
            @"App_Config\Include\Aldevel.SearchProvider.config.example";

        public const string CLOUD_PLATFORM_CONFIGURATION_XML_PATH = "aldevel/cloudPlatformConfiguration";
        /// <summary>
        /// Fill {0} with string.Format; with organization id "abc" this yields
        /// /rest/organizations/abc/license.
        /// </summary>
        public const string LICENSE_ACTION_FORMAT = @"/rest/organizations/{0}/license";
        public const string ORGANIZATION_ACTION_FORMAT = @"/rest/organizations/{0}";

        #endregion
    }
}
