namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Defines a list of constants that are used by both the Sitecore and Aldevel databases. 
    /// </summary>
    public static class SecurityConstants
    {
        /// <summary>
        /// The constant name of the Sitecore user group "Everyone"
        /// </summary>
        public const string EXTRANET_EVERYONE_ROLE = @"extranet\everyone";

        /// <summary>
        /// The constant name of the Sitecore user group "Everyone"
        /// </summary>
        public const string EVERYONE_ROLE = "Everyone";

        /// <summary>
        /// The constant name of the Sitecore user group "AldevelAdmin"
        /// </summary>
        public const string ALDEVEL_ADMIN_ROLE_NAME = @"sitecore\Aldevel Admin";

        /// <summary>
        /// The User identity type
        /// </summary>
        public const string USER_IDENTITY_TYPE = "User";

        /// <summary>
        /// The Group identity type
        /// </summary>
        public const string GROUP_IDENTITY_TYPE = "Group";

        /// <summary>
        /// The Sitecore security provider type
        /// </summary>
        public const string SITECORE_SECURITY_TYPE = "Sitecore";

        /// <summary>
        /// The EXPANDED security provider type
        /// </summary>
        public const string EXPANDED_SITECORE_SECURITY_PROVIDER_TYPE = "EXPANDED";

        /// <summary>
        /// The Administrator virtual group name.
        /// </summary>
        public const string ADMINISTRATOR_VIRTUAL_GROUP_NAME = "aldevel_SitecoreAdministrators";
    }
}
