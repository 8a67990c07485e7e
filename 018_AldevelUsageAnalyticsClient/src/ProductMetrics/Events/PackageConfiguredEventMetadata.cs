/*
 * Holds the fields reported when an installation is configured, each stored under a string key in
 * the underlying cloud object. ProductMetricsLogger assigns the whole object to an event's
 * CustomData, which is an IDictionary<string, object>, so these keys become the field names sent
 * in the custom data.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.UsageAnalyticsClient.ProductMetrics.Events
{
    class PackageConfiguredEventMetadata : AbstractCloudObject
    {
        #region Constants

        /// <summary>
        /// These two values are not stored in the object; ProductMetricsLogger puts them into the
        /// event's EventType and EventValue.
        /// </summary>
        internal const string EVENT_TYPE_KEY = "Configuration";
        internal const string EVENT_TYPE_VALUE = "Installation Configured";
        /// <summary>
        /// The remaining constants are the keys each property reads and writes, so they are the
        /// field names the server receives; renaming one changes the payload, and two properties
        /// sharing a key would overwrite each other.
        /// </summary>
        internal const string HOST_NAME = "host_name";
        internal const string PRODUCT_OWNED = "product_owned";
        internal const string PRODUCT_OWNED_VERSION = "product_owned_version";
        internal const string USER_NAME = "user_name";
        internal const string HOST_UNIQUE_ID = "host_unique_id";
        internal const string COMPONENT_NAME = "component_name";
        internal const string HOST_EDITION = "host_edition";
        internal const string HOST_VERSION = "host_version";
        internal const string SITECORE_HTML_PROCESSOR_ACTIVATED = "sitecore_html_processor_activated";
        internal const string SITECORE_SECURITY_ENABLED = "sitecore_security_enabled";
        internal const string ORGANIZATION = "organization";
        internal const string LICENSE_TYPE = "license_type";
        internal const string PRODUCT_OWNED_EDITION = "product_owned_edition";
        internal const string HOST_APP_NAME = "host_app_name";

        #endregion

        #region Public Properties

        /// <summary>
        /// String getters pass an empty string as the fallback value for a key that was never set.
        /// </summary>
        public string HostName
        {
            get { return GetProperty(HOST_NAME, ""); }
            set { SetProperty(HOST_NAME, value); }    
        }
        /// <summary>
        /// Unlike the installed-event metadata, this product field has a setter and no value is
        /// written at construction, so it stays at its fallback until a caller sets it.
        /// </summary>
        public string ProductOwned
        {
            get { return GetProperty(PRODUCT_OWNED, ""); }
            set { SetProperty(PRODUCT_OWNED, value); }
        }
        public string ProductOwnedVersion
        {
            get { return GetProperty(PRODUCT_OWNED_VERSION, ""); }
            set { SetProperty(PRODUCT_OWNED_VERSION, value); }
        }
        public string UserName
        {
            get { return GetProperty(USER_NAME, ""); }
            set { SetProperty(USER_NAME, value); }
        }
        public string HostUniqueId
        {
            get { return GetProperty(HOST_UNIQUE_ID, ""); }
            set { SetProperty(HOST_UNIQUE_ID, value); }
        }
        public string HostVersion
        {
            get { return GetProperty(HOST_VERSION, ""); }
            set { SetProperty(HOST_VERSION, value); }
        }
        public string ComponentName
        {
            get { return GetProperty(COMPONENT_NAME, ""); }
            set { SetProperty(COMPONENT_NAME, value); }
        }
        public string HostEdition
        {
            get { return GetProperty(HOST_EDITION, ""); }
            set { SetProperty(HOST_EDITION, value); }
        }
        /// <summary>
        /// The two flags use false as their fallback instead of an empty string, so an unset flag
        /// reads as false.
        /// </summary>
        public bool SitecoreHtmlProcessorActivated
        {
            get { return GetProperty(SITECORE_HTML_PROCESSOR_ACTIVATED, false); }
            set { SetProperty(SITECORE_HTML_PROCESSOR_ACTIVATED, value); }
        }
        public bool SitecoreSecurityEnabled
        {
            get { return GetProperty(SITECORE_SECURITY_ENABLED, false); }
            set { SetProperty(SITECORE_SECURITY_ENABLED, value); }
        }
        public string Organization
        {
            get { return GetProperty(ORGANIZATION, ""); }
            set { SetProperty(ORGANIZATION, value); }
        }
        public string LicenseType
        {
            get { return GetProperty(LICENSE_TYPE, ""); }
            set { SetProperty(LICENSE_TYPE, value); }
        }
        public string ProductOwnedEdition
        {
            get { return GetProperty(PRODUCT_OWNED_EDITION, ""); }
            set { SetProperty(PRODUCT_OWNED_EDITION, value); }
        }
        /// <summary>
        /// HostAppName, ComponentName and the two flags exist only on this class, not on the
        /// installed-event metadata.
        /// </summary>
        public string HostAppName
        {
            get { return GetProperty(HOST_APP_NAME, ""); }
            set { SetProperty(HOST_APP_NAME, value); }
        }

        #endregion
    }
}
