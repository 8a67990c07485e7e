using System;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.SearchProvider.Licensing.Logging
{
    /// <summary>
    /// Represents the source statistics related to the Aldevel object being pinged home.
    /// </summary>
    /// <seealso cref="AbstractCloudObject"/>
    public class SourceStatistics : AbstractCloudObject
    {
        /// <summary>
        /// The name of the CES' build number parameter field.
        /// </summary>
        [Obsolete("This constant is now deprecated and will be removed in a future version.", false)]
        public const string CES_BUILD_NUMBER_PARAMETER_NAME = "cesbuildnumber";

        /// <summary>
        /// The name of the CES' license expiration date parameter field.
        /// </summary>
        [Obsolete("This constant is now deprecated and will be removed in a future version.", false)]
        public const string CES_LICENSE_EXPIRATION_DATE_PARAMETER_NAME = "cesexpirationdate";

        /// <summary>
        /// The name of the Aldevel for Sitecore version parameter field.
        /// </summary>
        public const string ALDEVEL_FOR_SITECORE_VERSION_PARAMETER_NAME = "coveoforsitecoreversion";

        /// <summary>
        /// The name of the Aldevel's license expiration date parameter field.
        /// </summary>
        public const string ALDEVEL_LICENSE_EXPIRATION_DATE_PARAMETER_NAME = "coveolicenseexpirationdate";

        /// <summary>
        /// The name of the environment parameter field.
        /// </summary>
        public const string ENVIRONMENT_PARAMETER_NAME = "environment";

        /// <summary>
        /// The name of the cloud platform URI parameter field.
        /// </summary>
        public const string CLOUD_PLATFORM_URI_PARAMETER_NAME = "cloudplatformuri";

        /// <summary>
        /// The name of the cloud general platform URI parameter field.
        /// </summary>
        public const string CLOUD_GENERAL_PLATFORM_URI_PARAMETER_NAME = "cloudgeneralplatformuri";

        /// <summary>
        /// The name of the search API URI parameter field.
        /// </summary>
        public const string SEARCH_API_URI_PARAMETER_NAME = "searchapiuri";

        /// <summary>
        /// The name of the analytics URI parameter.
        /// </summary>
        public const string ANALYTICS_URI_PARAMETER_NAME = "analyticsuri";

        /// <summary>
        /// The name of the license type parameter field.
        /// </summary>
        public const string LICENSE_TYPE_PARAMETER_NAME = "licensetype";

        /// <summary>
        /// The name of the number of documents parameter field.
        /// </summary>
        public const string NUMBER_OF_DOCUMENTS_PARAMETER_NAME = "numberofdocuments";

        /// <summary>
        /// The name of the number of collections parameter field.
        /// </summary>
        public const string NUMBER_OF_COLLECTIONS_PARAMETER_NAME = "numberofcollections";

        /// <summary>
        /// The name of the number of fields for source parameter field.
        /// </summary>
        public const string NUMBER_OF_FIELDS_FOR_SOURCE_PARAMETER_NAME = "numberoffieldsforsource";

        /// <summary>
        /// The name of the number of queries parameter field.
        /// </summary>
        public const string NUMBER_OF_QUERIES_PARAMETER_NAME = "numberofqueries";

        /// <summary>
        /// The name of the number of mirrors parameter field.
        /// </summary>
        public const string NUMBER_OF_MIRRORS_PARAMETER_NAME = "numberofmirrors";

        /// <summary>
        /// The name of the number of sources in collection parameter field.
        /// </summary>
        public const string NUMBER_OF_SOURCES_IN_COLLECTION_PARAMETER_NAME = "numberofsourcesincollection";

        /// <summary>
        /// The name of the organization ID parameter field.
        /// </summary>
        public const string ORGANIZATION_ID_PARAMETER_NAME = "organizationid";

        /// <summary>
        /// The name of the owner email parameter field.
        /// </summary>
        public const string OWNER_EMAIL_PARAMETER_NAME = "owneremail";

        /// <summary>
        /// The name of the Sitecore instance name parameter field.
        /// </summary>
        public const string SITECORE_INSTANCE_NAME_PARAMETER_NAME = "sitecoreinstancename";

        /// <summary>
        /// The name of the Sitecore server URL parameter field.
        /// </summary>
        public const string SITECORE_SERVER_URL_PARAMETER_NAME = "sitecoreserverurl";

        /// <summary>
        /// The name of the Sitecore version parameter field.
        /// </summary>
        public const string SITECORE_VERSION_PARAMETER_NAME = "sitecoreversion";

        /// <summary>
        /// The name of the source name parameter field.
        /// </summary>
        public const string SOURCE_NAME_PARAMETER_NAME = "sourcename";

        /// <summary>
        /// The name of the index permission parameter field.
        /// </summary>
        public const string INDEX_PERMISSIONS_PARAMETER_NAME = "indexpermissions";

        /// <summary>
        /// Gets or sets the CES build number.
        /// </summary>
        /// <value>
        /// The CES build number.
        /// </value>
        [Obsolete("This property is now deprecated and will be removed in a future version.")]
        public int CesBuildNumber
        {
            // Reads the stored value under the "cesbuildnumber" key and falls back to 0 when the
            // key is absent.
            get { return GetProperty<int>(CES_BUILD_NUMBER_PARAMETER_NAME, 0); }
            set { SetProperty(CES_BUILD_NUMBER_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the CES license expiration date.
        /// </summary>
        /// <value>
        /// The CES license expiration date.
        /// </value>
        [Obsolete("This property is now deprecated and will be removed in a future version.")]
        public DateTime CesLicenseExpirationDate
        {
            get
            {
                // An empty string stands for "not set", so a missing key never reaches the date
                // parser.
                var value = GetProperty(CES_LICENSE_EXPIRATION_DATE_PARAMETER_NAME, "");
                // A missing or empty value comes back as DateTime.MinValue rather than throwing,
                // so callers must treat MinValue as "no date recorded".
                return string.IsNullOrEmpty(value) ? DateTime.MinValue : Framework.Utils.DateTimeUtilities.FromUsageAnalyticsFormat(value);
            }
            // The date is stored as a string in the usage-analytics format, so the getter and
            // setter must both go through the same DateTimeUtilities pair to round-trip.
            set { SetProperty(CES_LICENSE_EXPIRATION_DATE_PARAMETER_NAME, Framework.Utils.DateTimeUtilities.ToUsageAnalyticsFormat(value)); }
        }

        /// <summary>
        /// Gets or sets the Aldevel for Sitecore version.
        /// </summary>
        /// <value>
        /// The Aldevel for Sitecore version.
        /// </value>
        public string AldevelForSitecoreVersion
        {
            // The key string "coveoforsitecoreversion" is what ends up in the sent payload, so
            // renaming it changes the field the analytics service receives.
            get { return GetProperty(ALDEVEL_FOR_SITECORE_VERSION_PARAMETER_NAME, ""); }
            set { SetProperty(ALDEVEL_FOR_SITECORE_VERSION_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the Aldevel's license expiration date.
        /// </summary>
        /// <value>
        /// The Aldevel's license expiration date.
        /// </value>
        public DateTime AldevelLicenseExpirationDate
        {
            get
            {
                // An empty string stands for "not set", so a missing key never reaches the date
                // parser.
                var value = GetProperty(ALDEVEL_LICENSE_EXPIRATION_DATE_PARAMETER_NAME, "");
                // A missing or empty value comes back as DateTime.MinValue, which is also what a
                // default License date would round-trip to, so MinValue means "unknown" here.
                return string.IsNullOrEmpty(value) ? DateTime.MinValue : Framework.Utils.DateTimeUtilities.FromUsageAnalyticsFormat(value);
            }
            // Stored as a formatted string rather than a DateTime, so the payload carries the
            // usage-analytics date format and not the serializer's default.
            set { SetProperty(ALDEVEL_LICENSE_EXPIRATION_DATE_PARAMETER_NAME, Framework.Utils.DateTimeUtilities.ToUsageAnalyticsFormat(value)); }
        }

        /// <summary>
        /// Gets or sets the environment.
        /// </summary>
        /// <value>
        /// The environment.
        /// </value>
        public string Environment
        {
            get { return GetProperty(ENVIRONMENT_PARAMETER_NAME, ""); }
            set { SetProperty(ENVIRONMENT_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the cloud platform URI.
        /// </summary>
        /// <value>
        /// The cloud platform URI.
        /// </value>
        public string CloudPlatformUri
        {
            get { return GetProperty(CLOUD_PLATFORM_URI_PARAMETER_NAME, ""); }
            set { SetProperty(CLOUD_PLATFORM_URI_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the general cloud platform URI.
        /// </summary>
        /// <value>
        /// The general cloud platform URI.
        /// </value>
        public string CloudGeneralPlatformUri
        {
            get { return GetProperty(CLOUD_GENERAL_PLATFORM_URI_PARAMETER_NAME, ""); }
            set { SetProperty(CLOUD_GENERAL_PLATFORM_URI_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the search API URI.
        /// </summary>
        /// <value>
        /// The search API URI.
        /// </value>
        public string SearchApiUri
        {
            get { return GetProperty(SEARCH_API_URI_PARAMETER_NAME, ""); }
            set { SetProperty(SEARCH_API_URI_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the analytics URI.
        /// </summary>
        /// <value>
        /// The analytics URI.
        /// </value>
        public string AnalyticsUri
        {
            get { return GetProperty(ANALYTICS_URI_PARAMETER_NAME, ""); }
            set { SetProperty(ANALYTICS_URI_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the type of the license.
        /// </summary>
        /// <value>
        /// The type of the license.
        /// </value>
        public string LicenseType
        {
            get { return GetProperty(LICENSE_TYPE_PARAMETER_NAME, ""); }
            set { SetProperty(LICENSE_TYPE_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of documents.
        /// </summary>
        /// <value>
        /// The number of documents.
        /// </value>
        public long NumberOfDocuments
        {
            // Documents and queries are kept as long with a 0L default so large counts do not
            // overflow; the default's type picks the generic overload.
            get { return GetProperty(NUMBER_OF_DOCUMENTS_PARAMETER_NAME, 0L); }
            set { SetProperty(NUMBER_OF_DOCUMENTS_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of collections.
        /// </summary>
        /// <value>
        /// The number of collections.
        /// </value>
        public int NumberOfCollections
        {
            get { return GetProperty(NUMBER_OF_COLLECTIONS_PARAMETER_NAME, 0); }
            set { SetProperty(NUMBER_OF_COLLECTIONS_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of fields for source.
        /// </summary>
        /// <value>
        /// The number of fields for source.
        /// </value>
        public int NumberOfFieldsForSource
        {
            get { return GetProperty(NUMBER_OF_FIELDS_FOR_SOURCE_PARAMETER_NAME, 0); }
            set { SetProperty(NUMBER_OF_FIELDS_FOR_SOURCE_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of queries.
        /// </summary>
        /// <value>
        /// The number of queries.
        /// </value>
        public long NumberOfQueries
        {
            // Uses 0L so that GetProperty resolves to long, matching the property type.
            get { return GetProperty(NUMBER_OF_QUERIES_PARAMETER_NAME, 0L); }
            set { SetProperty(NUMBER_OF_QUERIES_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of mirrors.
        /// </summary>
        /// <value>
        /// The number of mirrors.
        /// </value>
        public int NumberOfMirrors
        {
            get { return GetProperty(NUMBER_OF_MIRRORS_PARAMETER_NAME, 0); }
            set { SetProperty(NUMBER_OF_MIRRORS_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the number of sources in collection.
        /// </summary>
        /// <value>
        /// The number of sources in collection.
        /// </value>
        public int NumberOfSourcesInCollection
        {
            get { return GetProperty(NUMBER_OF_SOURCES_IN_COLLECTION_PARAMETER_NAME, 0); }
            set { SetProperty(NUMBER_OF_SOURCES_IN_COLLECTION_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the organization ID.
        /// </summary>
        /// <value>
        /// The organization ID.
        /// </value>
        public string OrganizationId
        {
            get { return GetProperty(ORGANIZATION_ID_PARAMETER_NAME, ""); }
            set { SetProperty(ORGANIZATION_ID_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the owner email.
        /// </summary>
        /// <value>
        /// The owner email.
        /// </value>
        public string OwnerEmail
        {
            get { return GetProperty(OWNER_EMAIL_PARAMETER_NAME, ""); }
            set { SetProperty(OWNER_EMAIL_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the name of the Sitecore instance.
        /// </summary>
        /// <value>
        /// The name of the Sitecore instance.
        /// </value>
        public string SitecoreInstanceName
        {
            get { return GetProperty(SITECORE_INSTANCE_NAME_PARAMETER_NAME, ""); }
            set { SetProperty(SITECORE_INSTANCE_NAME_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the Sitecore server URL.
        /// </summary>
        /// <value>
        /// The Sitecore server URL.
        /// </value>
        public string SitecoreServerUrl
        {
            get { return GetProperty(SITECORE_SERVER_URL_PARAMETER_NAME, ""); }
            set { SetProperty(SITECORE_SERVER_URL_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the Sitecore version.
        /// </summary>
        /// <value>
        /// The Sitecore version.
        /// </value>
        public string SitecoreVersion
        {
            get { return GetProperty(SITECORE_VERSION_PARAMETER_NAME, ""); }
            set { SetProperty(SITECORE_VERSION_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the name of the source.
        /// </summary>
        /// <value>
        /// The name of the source.
        /// </value>
        public string SourceName
        {
            get { return GetProperty(SOURCE_NAME_PARAMETER_NAME, ""); }
            set { SetProperty(SOURCE_NAME_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether permissions are indexed in this source.
        /// </summary>
        public bool IndexPermissions
        {
            // Defaults to false when the key has never been set.
            get { return GetProperty(INDEX_PERMISSIONS_PARAMETER_NAME, false); }
            set { SetProperty(INDEX_PERMISSIONS_PARAMETER_NAME, value); }
        }
    }
}
