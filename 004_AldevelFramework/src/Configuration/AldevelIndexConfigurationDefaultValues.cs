/*
 * Default settings for the Aldevel index configuration, held as const fields. C# copies const
 * values into every assembly that reads them, so a change here reaches those assemblies only after
 * they are recompiled.
 */
namespace Aldevel.Framework.Configuration
{
    public static class AldevelIndexConfigurationDefaultValues
    {
        /// <summary>
        /// The "\\" escape yields a single backslash, so the value is the domain-qualified name
        /// aldevel\admin; the other user names below follow the same form.
        /// </summary>
        public const string ALDEVEL_ADMINISTRATOR_USER_NAME = "aldevel\\admin";
        public const bool DEFAULT_ALLOW_QUERIES_FROM_QUICK_VIEW = false;
        public const string DEFAULT_ANONYMOUS_USERS = "extranet\\anonymous";
        /// <summary>
        /// A verbatim @ string, so the backslash is taken literally without doubling.
        /// </summary>
        public const string DEFAULT_CES_CONFIGURATION_PATH = @"C:\CES7";
        public const bool DEFAULT_ENABLE_DUPLICATE_FILTERING = false;
        public const bool DEFAULT_ENABLE_SITECORE_BOOSTING = true;
        public const int DEFAULT_EXCERPT_LENGTH = 200;
        public const bool DEFAULT_EXPAND_QUERIES = true;
        public const int DEFAULT_FIELDS_BATCH_SIZE = 50;
        public const int DEFAULT_INJECTION_DEPTH = 1000;
        public const bool DEFAULT_INDEX_ANALYTICS_FIELDS = true;
        public const bool DEFAULT_INDEX_ALDEVEL_FIELDS = true;
        public const string DEFAULT_INDEX_NAME = "sitecore_master_index";
        public const bool DEFAULT_INDEX_PERMISSIONS = true;
        /// <summary>
        /// Stored here as a plain int, whereas IQueryConfiguration exposes MaximumAge as a
        /// TimeSpan.
        /// </summary>
        public const int DEFAULT_MAXIMUM_AGE = 900000;
        public const int DEFAULT_MAXIMUM_INDEXING_CONNECTIONS = 10;
        public const int DEFAULT_MAXIMUM_EXPANDING_PERMISSIONS_CONNECTIONS = 25;
        public const string DEFAULT_MULTIPLE_VALUE_SEPARATOR = ";";
        public const bool DEFAULT_NORMALIZE_SITECORE_BOOSTING = true;
        public const int DEFAULT_NUMBER_OF_RESULTS = 10;
        public const int DEFAULT_NUMBER_OF_FACET_VALUES = 16;
        /// <summary>
        /// 10485760 bytes is 10 × 1024 × 1024, that is 10 MiB.
        /// </summary>
        public const int DEFAULT_QUEUE_COMPRESSION_THRESHOLD_IN_BYTES = 10485760;
        public const bool DEFAULT_REACTIVATE_DISABLED_SECURITY_ENTITIES_ON_REBUILD = true;
        public const int DEFAULT_REQUIREMENTS_INVALIDATE_DELAY = 60;
        public const bool DEFAULT_RETRIEVE_FIRST_SENTENCES = false;
        public const bool DEFAULT_SHORTEN_URLS = false;
        public const string DEFAULT_SITECORE_USERNAME = "sitecore\\admin";
        public const bool DEFAULT_SKIP_SITECORE_LOGIN_CHECK = false;
        public const bool DEFAULT_SKIP_SITECORE_CREDENTIALS_UPDATE = false;
        public const bool DEFAULT_FORCE_DELETE_EXCLUDED_ITEMS = false;
        public const bool DEFAULT_PUSH_PERMISSIONS_WITH_REBUILD = false;
        public const string DEFAULT_SITE_NAME = "website";
        public const int DEFAULT_SUMMARY_LENGTH = 0;
        /// <summary>
        /// Points at localhost, so by default the admin service is reached on the same machine.
        /// </summary>
        public const string DEFAULT_ADMIN_SERVICE_URI = "http://localhost/AdminService";
        public const string DEFAULT_ADMIN_SERVICE_USERNAME = "";
        public const bool DEFAULT_DISABLE_SOURCE_CREATION = false;
    }
}
