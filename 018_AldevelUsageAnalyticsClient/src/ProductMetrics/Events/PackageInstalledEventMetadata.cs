/*
 * Holds the fields reported when a package is installed, each stored under a string key in the
 * cloud object and sent by ProductMetricsLogger as the event's custom data. Unlike the
 * configured-event metadata, the product field is written once in the constructor and has no
 * setter on this class.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.UsageAnalyticsClient.ProductMetrics.Events
{
    class PackageInstalledEventMetadata : AbstractCloudObject
    {
        #region Constants

        /// <summary>
        /// Not stored in the object; ProductMetricsLogger copies these into the event's EventType
        /// and EventValue.
        /// </summary>
        internal const string EVENT_TYPE_KEY = "Installation";
        internal const string EVENT_TYPE_VALUE = "Package Installed";
        /// <summary>
        /// The remaining key constants name the stored entries and so become the custom data field
        /// names; they match the configured-event keys of the same names.
        /// </summary>
        internal const string HOST_NAME = "host_name";
        internal const string PRODUCT_OWNED = "product_owned";
        internal const string PRODUCT_OWNED_VERSION = "product_owned_version";
        internal const string USER_NAME = "user_name";
        internal const string HOST_UNIQUE_ID = "host_unique_id";
        internal const string HOST_EDITION = "host_edition";
        internal const string HOST_VERSION = "host_version";
        internal const string ORGANIZATION = "organization";
        internal const string LICENSE_TYPE = "license_type";
        internal const string PRODUCT_OWNED_EDITION = "product_owned_edition";
        /// <summary>
        /// The value the constructor writes under PRODUCT_OWNED.
        /// </summary>
        internal const string PRODUCT_OWNED_VALUE = "Sitecore";

        #endregion

        #region Public Properties

        public string HostName
        {
            get { return GetProperty(HOST_NAME, ""); }
            set { SetProperty(HOST_NAME, value); }
        }
        /// <summary>
        /// Read-only here: the value written in the constructor is the one every instance reports
        /// through this property.
        /// </summary>
        public string ProductOwned
        {
            get { return GetProperty(PRODUCT_OWNED, ""); }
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
        public string HostEdition
        {
            get { return GetProperty(HOST_EDITION, ""); }
            set { SetProperty(HOST_EDITION, value); }
        }
        public string HostVersion
        {
            get { return GetProperty(HOST_VERSION, ""); }
            set { SetProperty(HOST_VERSION, value); }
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

        #endregion

        #region Constructors

        public PackageInstalledEventMetadata()
            : base()
        {
            // Writing the value right after base construction means even an instance with no other
            // fields set carries it in its custom data.
            SetProperty(PRODUCT_OWNED, PRODUCT_OWNED_VALUE);
        }

        #endregion

    }
}
