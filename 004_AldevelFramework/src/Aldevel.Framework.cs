/*
 * Holds the fixed strings and numbers the rest of the add-on reads: XML element and attribute
 * names and XPath expressions for index configuration, setting keys, property store keys, job
 * categories and message templates, and date format strings. IAldevelSettings is a typed,
 * read-only view of settings whose raw keys sit in AldevelSettingNames and SitecoreSettingNames.
 * The two sides are matched only by name, so keep them aligned when adding or renaming either. Two
 * more interfaces describe the arguments for choosing a rendering datasource and the options of
 * the rendering parameters field editor. A second namespace adds two enums and a factory interface
 * for TTLCache.
 */
namespace Aldevel.Framework {
    /// <summary>
    /// Every member is a const, which C# copies into each caller as a literal, so a changed value
    /// reaches another assembly only after that assembly is rebuilt.
    /// </summary>
    public static class AldevelConstants {
        /// <summary>
        /// Audio, Image, Video, RssFeed and XML start with a capital letter, while
        /// DOCUMENT_FILE_TYPE and ANALYTICS_DOCUMENT_FILE_TYPE are all lower case, so a
        /// case-sensitive comparison must use these exact strings.
        /// </summary>
        public const string AUDIO_FILE_TYPE = "Audio";
        public const string COLLECTION_FIELD_NAME = "collection";
        /// <summary>
        /// Starts from the DEFAULT_INDEX_CONFIGURATION_PATH text. "//node()" then visits
        /// descendants at any depth, and the predicate keeps only those whose hint attribute equals
        /// raw:AddComputedIndexField. The prefix is written out in full here and in FARM_NAME_PATH,
        /// so changing the default path means editing all three strings.
        /// </summary>
        public const string COMPUTED_INDEX_FIELDS_PATH = "aldevel/defaultIndexConfiguration//node()[@hint='raw:AddComputedIndexField']";
        public const string CONTENT_FIELD_NAME = "content";
        /// <summary>
        /// The doubled backslashes are C# escapes, so the runtime value has single backslashes and
        /// ends in one, and a file name can be appended without adding a separator.
        /// </summary>
        public const string CONFIGURATION_ENCRYPTION_KEYS_DATA_SUB_PATH = "Aldevel\\ConfigurationEncryptionKeys\\";
        /// <summary>
        /// Uses percent-prefixed tokens rather than the .NET custom specifiers of
        /// INDEX_DATE_FORMAT, so the two strings are not interchangeable even though both put '@'
        /// between date and time.
        /// </summary>
        public const string ALDEVEL_DATE_FORMAT = "%Y/%m/%d@%H:%M:%S%G";
        /// <summary>
        /// Group 1 is greedy and then backtracks until group 2 can take at least three trailing
        /// digits. For "ftitle1234" group 1 is "title1" and group 2 is "234". For "fabc123x" group
        /// 1 is "abc", group 2 is "123" and the "x" is left unmatched, because the pattern has no
        /// end anchor.
        /// </summary>
        public const string ALDEVEL_DECORATED_FIELD_NAME_REGEX = "^f([a-z0-9]+)(\\d{3,})";
        public const string ALDEVEL_FIELD_SYSTEM = "isSystem";
        public const string ALDEVEL_FOR_SITECORE_PRODUCT_NAME = "Aldevel for Sitecore";
        /// <summary>
        /// Has no leading slash, so XPath evaluates it relative to the node it is applied to, and
        /// it selects every index element under contentSearch/configuration/indexes.
        /// </summary>
        public const string ALDEVEL_INDEX_CONFIGURATION_PATH = "contentSearch/configuration/indexes/index";
        /// <summary>
        /// "%20" is a percent-encoded space, so this value is in URL form, and it both starts and
        /// ends with a slash.
        /// </summary>
        public const string ALDEVEL_MODULE_FILE_PATH = "/sitecore%20modules/Web/Aldevel/";
        public const string ALDEVEL_COMMAND_CENTER_PATH = "/aldevel/command-center/index.html";
        public const string ALDEVEL_PERMANENT_ID_FIELD = "permanentid";
        /// <summary>
        /// Equals ALDEVEL_FIELD_START followed by URI_FIELD_NAME, so the three constants must
        /// change together.
        /// </summary>
        public const string ALDEVEL_QUERY_ALL = "@uri";
        public const string ALDEVEL_REST_SITE_NAME = "aldevelrest";
        public const string ALDEVEL_SEARCH_PROVIDER_NAMESPACE = "Aldevel.SearchProvider";
        /// <summary>
        /// HTTP header names compare case-insensitively, so the header may come back in a casing
        /// other than the one written here.
        /// </summary>
        public const string ALDEVEL_ORIGIN_HEADER = "Aldevel-Origin";
        public const string ALDEVEL_ORIGIN_POLLING = "polling";
        public const string ALDEVEL_ORIGIN_ADD = "addedDocuments";
        public const string ALDEVEL_ORIGIN_DELETE = "deletedDocuments";
        public const string DATABASE_FIELD_NAME = "databasename";
        public const string DOCUMENT_FILE_TYPE = "sitecoreitem";
        public const string DEFAULT_INDEX_CONFIGURATION_PATH = "aldevel/defaultIndexConfiguration";
        public const string DEFAULT_FIELD_TYPE = "string";
        public const string INDEXING_ENCRYPTION_KEYS_FILE_NAME = "IndexingEncryptionKeys";
        public const string IMAGE_FILE_TYPE = "Image";
        /// <summary>
        /// Both values are plain int day counts, not TimeSpan values, so they become periods only
        /// where a caller converts them as days.
        /// </summary>
        public const int LICENSE_EXPIRATION_WARNING_PERIOD_IN_DAYS = 14;
        public const int LICENSE_REPORT_ACTIVITY_PERIOD_IN_DAYS = 1;
        public const string RSS_FEED_FILE_TYPE = "RssFeed";
        public const int SCHEMA_VERSION = 2;
        /// <summary>
        /// The class is made of three ranges with a gap between Ö and Ø and another between ö and
        /// ø, so the single character in each gap is not matched. The trailing + makes one match
        /// cover a whole run of matching characters.
        /// </summary>
        public const string SITECORE_TO_ALDEVEL_REG_EX = "[À-ÖØ-öø-ǿ]+";
        /// <summary>
        /// SOURCE_FIELD_NAME and CLOUD_FIELD_SOURCE_NAME hold the same value, so code using either
        /// one touches the same field, and changing only one of them splits the two.
        /// </summary>
        public const string SOURCE_FIELD_NAME = "source";
        public const string CLOUD_FIELD_SOURCE_NAME = "source";
        public const string USER_AGENT = "Aldevel Sitecore Search Provider";
        public const string VIDEO_FILE_TYPE = "Video";
        public const string XML_FILE_TYPE = "XML";

        public const string FIELD_FACET_ATTRIBUTE = "isFacet";

        public const string FIELD_SORTABLE_ATTRIBUTE = "isSortable";

        public const string FIELD_MULTIVALUE_ATTRIBUTE = "isMultiValue";

        public const string FIELD_FREETEXT_ATTRIBUTE = "includeForFreeTextSearch";

        public const string FIELD_EXTERNAL_ATTRIBUTE = "isExternal";

        /// <summary>
        /// Attribute names from here through FIELD_IS_SOURCE_SPECIFIC_ATTRIBUTE exist only in this
        /// class and have no twin in AldevelIndexConfigurationXmlConstants.
        /// </summary>
        public const string FIELD_DISPLAYFIELD_ATTRIBUTE = "isDisplayField";

        public const string FIELD_USE_FOR_RANKING_ATTRIBUTE = "useForRanking";

        public const string FIELD_USE_STEMMING_ATTRIBUTE = "useStemming";

        public const string FIELD_USE_CACHE_FOR_COMPUTED_FACET_ATTRIBUTE = "useCacheForComputedFacet";

        /// <summary>
        /// The XML values end in the singular "Query" although the constant names say QUERIES;
        /// matching uses the string, not the constant name.
        /// </summary>
        public const string FIELD_USE_CACHE_FOR_NESTED_QUERIES_ATTRIBUTE = "useCacheForNestedQuery";

        public const string FIELD_USE_CACHE_FOR_NUMERIC_QUERIES_ATTRIBUTE = "useCacheForNumericQuery";

        public const string FIELD_USE_CACHE_FOR_SORT_ATTRIBUTE = "useCacheForSort";

        public const string FIELD_IS_SOURCE_SPECIFIC_ATTRIBUTE = "isSourceSpecific";

        public const string FIELD_NAME_ATTRIBUTE = "fieldName";

        /// <summary>
        /// AldevelIndexConfigurationXmlConstants names this FIELD_TYPE_NAME_ATTR; both constants
        /// hold fieldTypeName.
        /// </summary>
        public const string FIELD_TYPE_NAME_ATTRIBUTE = "fieldTypeName";

        public const string FIELD_SITECORE_FORMAT_ATTRIBUTE = "sitecoreFormat";

        public const string INPUT_TYPE_ATTRIBUTE = "inputType";

        public const string PARAM_ATTRIBUTE = "param";

        /// <summary>
        /// It is two characters long, so splitting "10..20" on it yields "10" and "20", while
        /// "1.5..2" yields "1.5" and "2" because a single dot inside a decimal bound is left
        /// intact.
        /// </summary>
        public const string RANGE_DELIMITER = "..";

        public const string RETURN_TYPE_ATTRIBUTE = "returnType";

        public const string SETTING_TYPE_ATTRIBUTE = "settingType";

        public const string SOURCE_FIELD_ATTRIBUTE = "sourceField";

        /// <summary>
        /// Same value as CONFIG_XML_TYPE_ATTRIBUTE below.
        /// </summary>
        public const string TYPE_ATTRIBUTE = "type";

        public const string TYPE_CONVERTER_ATTRIBUTE = "typeConverter";

        public const string FIELD_ALLTEMPLATES = "alltemplates";

        public const string FIELD_ROWID = "rowid";

        /// <summary>
        /// Holds the same value as FIELD_ROWID, so moving callers to FIELD_ROWID changes no field
        /// name. Obsolete without the error flag only raises a compile-time warning.
        /// </summary>
        [System.Obsolete("Use \"FIELD_ROWID\" instead.")]
        public const string FIELD_SYSROWID = "rowid";

        /// <summary>
        /// In a .NET custom format 'Z' is not a specifier and is copied as literal text. The suffix
        /// is therefore accurate only when the value being formatted is already in UTC.
        /// </summary>
        public const string INDEX_DATE_FORMAT = "yyyy/MM/dd@HH:mm:ssZ";

        /// <summary>
        /// 'T', the three zeros and 'Z' are all copied literally, so the fractional seconds always
        /// read .000 whatever the actual milliseconds are.
        /// </summary>
        public const string SEARCH_UI_DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss.000Z";

        /// <summary>
        /// "ffff" writes four fractional-second digits, and a space rather than 'T' separates date
        /// and time.
        /// </summary>
        public const string USAGE_ANALYTICS_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.ffff";

        /// <summary>
        /// The same layout as INDEX_DATE_FORMAT but without the trailing literal Z.
        /// </summary>
        public const string QUERY_DATE_FORMAT = "yyyy/MM/dd@HH:mm:ss";

        public const string QUERY_SUGGEST_CALL_NAME = "querySuggest";

        public const string WCF_SERVICE_CERT_PASSWORD = "<certificate-password>";

        public const string ANALYTICS_DOCUMENT_FILE_TYPE = "sitecoreanalyticsitem";

        public const string ANALYTICS_SITE_NAME = "aldevelanalytics";

        public const string ALDEVEL_INDEXED_DATE_FIELD = "indexeddate";

        public const string FACET_ITEM_FIELD_NAME_KEY = "Parameters";

        public const string ITEM_MAPPING_FIELD_KEY = "Value";

        public const string USAGE_ANALYTICS_PATH = "ua";

        /// <summary>
        /// USAGE_ANALYTICS_PATH, SEARCH_PATH_NAME and TOKEN_PATH_NAME have no slashes, so each one
        /// is a single path segment.
        /// </summary>
        public const string SEARCH_PATH_NAME = "search";

        public const string TOKEN_PATH_NAME = "token";

        /// <summary>
        /// ALDEVEL_QUERY_ALL and the field names in queries start with this character.
        /// </summary>
        public const char ALDEVEL_FIELD_START = '@';

        /// <summary>
        /// Absolute, with a leading slash, unlike the relative "aldevel/..." paths in these
        /// classes.
        /// </summary>
        public const string REST_ENDPOINT_CONFIGURATION_PATH = "/sitecore/aldevel/restEndpointConfiguration";

        /// <summary>
        /// Item IDs are written as braced, upper-case GUID text. Guid.Parse accepts this form, but
        /// a plain string comparison against a lower-case or unbraced ID does not match.
        /// </summary>
        public const string TOP_RESULT_TEMPLATE_ID = "{CEAE335B-2DE6-4FD4-9532-901981C81FF3}";

        public const string TOP_RESULT_REPOSITORY_TEMPLATE_ID = "{5F7CDB74-7413-47BA-B77C-2C405F9AE6AF}";

        public const string TOP_RESULT_QUERIES_FIELD_NAME = "TopResultQueries";

        public const string TOP_RESULT_DOCUMENTS_FIELD_NAME = "TopResultDocuments";

        public const string URI_FIELD_NAME = "uri";

        public const string EMAIL_SECURITY_PROVIDER_NAME = "Email Security Provider";

        public const string CONFIG_XML_INDEX_ID_ATTRIBUTE = "id";

        /// <summary>
        /// Relative XPath that selects child param elements whose desc attribute equals p_Name. The
        /// escaped double quotes are valid XPath string delimiters, just like single quotes.
        /// </summary>
        public const string CONFIG_XML_INDEX_NAME_PATH = "param[@desc=\"p_Name\"]";

        /// <summary>
        /// CONFIG_XML_INDEX_STRATEGIES_PATH and CONFIG_XML_INDEX_CRAWLER_PATH are two-step child
        /// paths with no leading slash, so they resolve below whichever node they are evaluated
        /// from.
        /// </summary>
        public const string CONFIG_XML_INDEX_STRATEGIES_PATH = "strategies/strategy";

        public const string CONFIG_XML_INDEX_CRAWLER_PATH = "locations/crawler";

        /// <summary>
        /// CONFIG_XML_REF_ATTRIBUTE and CONFIG_XML_NAME_ATTRIBUTE hold the same values as
        /// REFERENCE_ATTRIBUTE and NAME_ATTRIBUTE in AldevelIndexConfigurationXmlConstants.
        /// </summary>
        public const string CONFIG_XML_REF_ATTRIBUTE = "ref";

        public const string CONFIG_XML_NAME_ATTRIBUTE = "name";

        public const string CONFIG_XML_TYPE_ATTRIBUTE = "type";

        public const string CONFIG_XML_DATABASE_NODE_NAME = "database";

        public const string CONFIG_XML_ROOT_NODE_NAME = "root";

        public const string CONFIG_XML_CRAWLER_STOP_ON_ERROR_NODE_NAME = "stopOnError";

        public const string SITECORE_SECURITY_PROVIDER_NAME_PREFIX = "Sitecore Security Provider";

        public const string CLOUD_SECURITY_PROVIDER_NAME_PREFIX = "Expanded";

        /// <summary>
        /// Equals DEFAULT_INDEX_CONFIGURATION_PATH, a slash and FARM_NAME_ELEMENT_NAME, written out
        /// in full, so changing either part does not update this value.
        /// </summary>
        public const string FARM_NAME_PATH = "aldevel/defaultIndexConfiguration/farmName";

        /// <summary>
        /// An assembly-qualified name in "type, assembly" form with no version or public key token,
        /// so which version loads depends on what the runtime binds.
        /// </summary>
        public const string DEFAULT_CRAWLER_TYPE = "Sitecore.ContentSearch.SitecoreItemCrawler, Sitecore.ContentSearch";

        public const string TYPE_SETTING_SECTION = "{FB75EA84-49D8-4C37-A02E-A74FAA3D22DC}";

        public const string REBUILD_PROCESS_SEARCH_HUB = "Aldevel for Sitecore Rebuild Process";
    }

    /// <summary>
    /// Names of elements and attributes in the index configuration XML. Several entries share a
    /// value with attributes in AldevelConstants because both read the same XML. Change both
    /// together, or existing configuration stops matching.
    /// </summary>
    public static class AldevelIndexConfigurationXmlConstants {
        /// <summary>
        /// Names of a processor and an agent, looked up by these exact strings in configuration.
        /// </summary>
        public const string ADD_ANONYMOUS_EMAIL_USER_IDENTITY_PROCESSOR_NAME = "AddAnonymousEmailUserIdentity";

        public const string CLEAN_UP_AFTER_REBUILD_AGENT_NAME = "AldevelCleanUpAfterRebuild";

        public const string EXPAND_USERS_ELEMENT = "expandUsers";

        public const string FIELD_NAME_ATTRIBUTE = "fieldName";

        /// <summary>
        /// Same value as AldevelConstants.FIELD_TYPE_NAME_ATTRIBUTE, under a shorter constant name.
        /// </summary>
        public const string FIELD_TYPE_NAME_ATTR = "fieldTypeName";

        public const string INPUT_TYPE_ATTRIBUTE = "inputType";

        public const string NAME_ATTRIBUTE = "name";

        public const string PARAM_ATTRIBUTE = "param";

        public const string REFERENCED_FIELD_NAME_ATTRIBUTE = "referencedFieldName";

        public const string REFERENCE_ATTRIBUTE = "ref";

        public const string RETURN_TYPE_ATTRIBUTE = "returnType";

        public const string SETTING_TYPE_ATTRIBUTE = "settingType";

        public const string SOURCE_FIELD_ATTRIBUTE = "sourceField";

        public const string TYPE_ATTRIBUTE = "type";

        public const string TYPE_CONVERTER_ATTRIBUTE = "typeConverter";

        public const string FIELD_FACET_ATTRIBUTE = "isFacet";

        public const string FIELD_SORTABLE_ATTRIBUTE = "isSortable";

        public const string FIELD_MULTIVALUE_ATTRIBUTE = "isMultiValue";

        public const string FIELD_FREETEXT_ATTRIBUTE = "includeForFreeTextSearch";

        public const string FIELD_EXTERNAL_ATTRIBUTE = "isExternal";

        /// <summary>
        /// An assembly-qualified "type, assembly" name. Renaming or moving the class, or renaming
        /// its assembly, breaks loading by this string without any compile error.
        /// </summary>
        public const string CLOUD_PLATFORM_CONFIGURATION_TYPE = "Aldevel.Framework.Configuration.CloudPlatformConfiguration, Aldevel.Framework";

        public const string CLOUD_PLATFORM_CONFIGURATION_ELEMENT_NAME = "cloudPlatformConfiguration";

        /// <summary>
        /// The element paths in this class are relative to the configuration root, so "aldevel"
        /// must be the first segment.
        /// </summary>
        public const string CLOUD_PLATFORM_CONFIGURATION_ELEMENT_PATH = "aldevel/cloudPlatformConfiguration";

        public const string CLOUD_PLATFORM_URI_ELEMENT_NAME = "cloudPlatformUri";

        /// <summary>
        /// Equals CLOUD_PLATFORM_CONFIGURATION_ELEMENT_PATH, a slash and
        /// CLOUD_PLATFORM_URI_ELEMENT_NAME, written out in full.
        /// </summary>
        public const string CLOUD_PLATFORM_URI_ELEMENT_PATH = "aldevel/cloudPlatformConfiguration/cloudPlatformUri";

        public const string INDEX_COMMUNICATION_FACTORY_ELEMENT_NAME = "indexCommunicationFactory";

        public const string REST_API_KEY_ELEMENT_NAME = "apiKey";

        public const string REST_SEARCH_API_KEY_ELEMENT_NAME = "searchApiKey";

        /// <summary>
        /// Ends in searchApiKey, the value of REST_SEARCH_API_KEY_ELEMENT_NAME, not in apiKey, the
        /// value of REST_API_KEY_ELEMENT_NAME.
        /// </summary>
        public const string REST_API_KEY_ELEMENT_PATH = "aldevel/cloudPlatformConfiguration/searchApiKey";

        public const string REST_APPLICATION_SECRET_ELEMENT_NAME = "applicationSecret";

        public const string REST_SEARCH_API_URI_ELEMENT_NAME = "searchApiUri";

        public const string REST_ORGANIZATION_ID_ELEMENT_NAME = "organizationId";

        /// <summary>
        /// Built the same way: the configuration element path, a slash and the value of
        /// REST_ORGANIZATION_ID_ELEMENT_NAME.
        /// </summary>
        public const string REST_ORGANIZATION_ID_ELEMENT_PATH = "aldevel/cloudPlatformConfiguration/organizationId";

        public const string REST_INDEXING_ENDPOINT_URI_ELEMENT_NAME = "indexingEndpointUri";

        public const string REST_ANALYTICS_URI_ELEMENT_NAME = "analyticsUri";

        public const string CES_CONFIGURATION_PATH_ELEMENT_NAME = "cesConfigurationPath";

        public const string SEARCH_CERTIFICATE_PATH_ELEMENT_NAME = "searchCertificatePath";

        public const string QUEUE_PASSWORD_ELEMENT_NAME = "queuePassword";

        public const string QUEUE_URI_ELEMENT_NAME = "queueUri";

        public const string QUEUE_USERNAME_ELEMENT_NAME = "queueUsername";

        /// <summary>
        /// SITECORE_PASSWORD_ELEMENT_NAME and SITECORE_USERNAME_ELEMENT_NAME hold the same strings
        /// as the matching PropertyStoreConstants keys.
        /// </summary>
        public const string SITECORE_PASSWORD_ELEMENT_NAME = "sitecorePassword";

        public const string SITECORE_USERNAME_ELEMENT_NAME = "sitecoreUsername";

        public const string FARM_NAME_ELEMENT_NAME = "farmName";

        /// <summary>
        /// Obsolete without the error flag, so existing references still compile with a warning.
        /// </summary>
        [System.Obsolete("\"SYNCHRONIZE_TOP_RESULTS_AGENT_NAME\" is deprecated.")]
        public const string SYNCHRONIZE_TOP_RESULTS_AGENT_NAME = "AldevelSynchronizeTopResults";

        public const string ADMIN_SERVICE_USERNAME_ELEMENT_NAME = "username";

        public const string ADMIN_SERVICE_PASSWORD_ELEMENT_NAME = "password";

        public const string ADMIN_SERVICE_URI_ELEMENT_NAME = "adminServiceUri";

        /// <summary>
        /// The "patch" prefix in these qualified names only resolves when the document binds it to
        /// PATCH_NAMESPACE; by itself it is just text.
        /// </summary>
        public const string PATCH_ATTRIBUTE_ELEMENT = "patch:attribute";

        public const string PATCH_DELETE_ELEMENT = "patch:delete";

        public const string PATCH_INSTEAD_ATTRIBUTE = "instead";

        public const string PATCH_NAMESPACE = "http://www.sitecore.net/xmlconfig/";

        public const string SECURITY_CONFIGURATION_INDEX_PERMISSIONS_ELEMENT_NAME = "indexPermissions";
        public const string FIELDS_LIMIT_SUMMARY = "fieldsLimitSummary";
        public const string DOCUMENTS_LIMIT_SUMMARY = "documentsLimitSummary";
        public const string INCLUDE_FIELDS_ELEMENT_NAME = "include";
        public const string FETCH_ORGANIZATIONS = "fetchOrganizations";
        public const string FETCH_REGIONS = "fetchRegions";
        public const string BYPASS_ALDEVEL_FOR_SITECORE_PROXY = "bypassAldevelForSitecoreProxy";
        public const string DISABLE_SOURCE_CREATION = "disableSourceCreation";
    }

    /// <summary>
    /// Keys read from the Sitecore settings section. Existing configuration files depend on these
    /// exact strings, so renaming a key silently falls back to whatever default the reader uses.
    /// Several keys differ from the matching IAldevelSettings property name, for example
    /// CleanUpBatchSize and IndexingCleanUpPageSize.
    /// </summary>
    public static class AldevelSettingNames {
        /// <summary>
        /// The second key segment does not always follow the constant's prefix. The GET_* page
        /// sizes sit under Aldevel.Cloud, the PERMISSIONS_EXPANSION_* keys under Aldevel.Indexing,
        /// and PERMISSIONS_SKIP_INVALID_IDENTITIES under Aldevel.Permissions.
        /// </summary>
        public const string INDEXING_ALLOW_SEARCH_ITEM_CRAWLING = "Aldevel.Indexing.AllowSearchItemCrawling";

        public const string PRESERVE_METHOD_ON_REDIRECT = "Aldevel.Http.PreserveMethodOnRedirect";

        public const string CLOUD_AUTHORIZATION_ENDPOINT_URI = "Aldevel.Cloud.AuthorizationEndpointUri";

        public const string CLOUD_INDEXING_ENDPOINT_URI = "Aldevel.Cloud.IndexingEndpointUri";

        public const string CLOUD_PLATFORM_ENDPOINT_URI = "Aldevel.Cloud.PlatformEndpointUri";

        public const string CLOUD_USAGEANALYTICS_ENDPOINT_URI = "Aldevel.Cloud.UsageAnalyticsEndpointUri";

        public const string CLOUD_API_ENDPOINT_URI = "Aldevel.Cloud.ApiEndpointUri";

        public const string CRITICAL_INDEXING_EXCEPTION_RETRY_DELAY = "Aldevel.Indexing.CriticalIndexingExceptionRetryDelay";

        public const string FETCH_LICENSE_FROM_CLOUD = "Aldevel.Cloud.FetchLicenseFromCloud";

        public const string GET_FIELD_PAGE_SIZE = "Aldevel.Cloud.GetFieldPageSize";

        public const string GET_ORGANIZATION_PAGE_SIZE = "Aldevel.Cloud.GetOrganizationPageSize";

        public const string GET_ORGANIZATION_STATUS_CACHE_EXPIRY = "Aldevel.Cloud.GetOrganizationStatusCacheExpiry";

        /// <summary>
        /// The key says "Source" while the interface property is GetSourcesPageSize.
        /// </summary>
        public const string GET_SOURCE_PAGE_SIZE = "Aldevel.Cloud.GetSourcePageSize";

        public const string GET_SECURITY_ENTITY_PAGE_SIZE = "Aldevel.Cloud.GetSecurityEntityPageSize";

        public const string IMAGE_DIMENSION_VALIDATION_THRESHOLD = "Aldevel.Indexing.ImageDimensionValidationThreshold";

        public const string MAXIMUM_OLD_DIAGNOSTIC_PACKAGES_TO_KEEP = "Aldevel.Diagnostics.MaximumOldDiagnosticPackagesToKeep";

        public const string MINIMUM_IMAGE_DIMENSION_TO_INDEX = "Aldevel.Indexing.MinimumImageDimensionToIndex";

        public const string PING_HOME_ENABLED = "Aldevel.Cloud.PingHomeEnabled";

        /// <summary>
        /// The key has no "Enabled" suffix, unlike this constant and the QueryCountEnabled
        /// property.
        /// </summary>
        public const string QUERY_COUNT_ENABLED = "Aldevel.Cloud.QueryCount";

        /// <summary>
        /// The key says BatchSize while the constant and the IAldevelSettings property say
        /// PageSize.
        /// </summary>
        public const string INDEXING_CLEAN_UP_PAGE_SIZE = "Aldevel.Indexing.CleanUpBatchSize";

        public const string INDEXING_ADD_DOCUMENT_BATCH_SIZE = "Aldevel.Indexing.AddDocumentBatchSize";

        public const string INDEXING_BATCH_TIMEOUT = "Aldevel.Indexing.BatchTimeout";

        public const string INDEXING_DELETE_DOCUMENT_BATCH_SIZE = "Aldevel.Indexing.DeleteDocumentBatchSize";

        /// <summary>
        /// The committed-document and deleted-document polling groups each have four keys (enabled,
        /// interval, maximum interval and timeout), and IAldevelSettings has one property for each
        /// of the eight.
        /// </summary>
        public const string INDEXING_COMMITTED_DOCUMENTS_POLLING_ENABLED = "Aldevel.Indexing.CommittedDocumentsPollingEnabled";

        public const string INDEXING_COMMITTED_DOCUMENTS_POLLING_INTERVAL = "Aldevel.Indexing.CommittedDocumentsPollingInterval";

        public const string INDEXING_COMMITTED_DOCUMENTS_MAXIMUM_POLLING_INTERVAL = "Aldevel.Indexing.CommittedDocumentsMaximumPollingInterval";

        public const string INDEXING_COMMITTED_DOCUMENTS_POLLING_TIMEOUT = "Aldevel.Indexing.CommittedDocumentsPollingTimeout";

        public const string INDEXING_DELETED_DOCUMENTS_POLLING_ENABLED = "Aldevel.Indexing.DeletedDocumentsPollingEnabled";

        public const string INDEXING_DELETED_DOCUMENTS_POLLING_INTERVAL = "Aldevel.Indexing.DeletedDocumentsPollingInterval";

        public const string INDEXING_DELETED_DOCUMENTS_MAXIMUM_POLLING_INTERVAL = "Aldevel.Indexing.DeletedDocumentsMaximumPollingInterval";

        public const string INDEXING_DELETED_DOCUMENTS_POLLING_TIMEOUT = "Aldevel.Indexing.DeletedDocumentsPollingTimeout";

        public const string INDEXING_DELETE_OLD_DOCUMENTS_DELAY = "Aldevel.Indexing.DeleteOldDocumentsDelay";

        public const string INDEXING_ORGANIZATION_PROVISIONING_POLLING_INTERVAL = "Aldevel.Indexing.OrganizationProvisioningPollingInterval";

        public const string INDEXING_ORGANIZATION_PROVISIONING_POLLING_TIMEOUT = "Aldevel.Indexing.OrganizationProvisioningPollingTimeout";

        public const string INDEXING_PREFER_SOURCE_SPECIFIC_FIELDS = "Aldevel.Indexing.PreferSourceSpecificFields";

        public const string INDEXING_PRESERVE_MISSING_PERMISSIONS_ON_DOCUMENT = "Aldevel.Indexing.PreserveMissingPermissionsOnDocument";

        public const string INDEXING_THREAD_COMPLETION_INTERVAL = "Aldevel.Indexing.ThreadCompletionInterval";

        public const string INDEXING_THREAD_COMPLETION_TIMEOUT = "Aldevel.Indexing.ThreadCompletionTimeout";

        public const string INDEX_STATISTICS_CACHE_EXPIRY = "Aldevel.Indexing.StatisticsCacheExpiry";

        /// <summary>
        /// These keys sit under Aldevel.Indexing even though the constant names start with
        /// PERMISSIONS.
        /// </summary>
        public const string PERMISSIONS_EXPANSION_THREAD_COMPLETION_INTERVAL = "Aldevel.Indexing.PermissionsExpansionThreadCompletionInterval";

        public const string PERMISSIONS_EXPANSION_THREAD_COMPLETION_TIMEOUT = "Aldevel.Indexing.PermissionsExpansionThreadCompletionTimeout";

        public const string PERMISSIONS_EXPANSION_UPDATE_BATCH_SIZE = "Aldevel.Indexing.PermissionsExpansionUpdateBatchSize";

        public const string PERMISSIONS_EXPANSION_VALIDATION_INTERVAL = "Aldevel.Indexing.PermissionsExpansionValidationInterval";

        public const string PERMISSIONS_EXPANSION_VALIDATION_TIMEOUT = "Aldevel.Indexing.PermissionsExpansionValidationTimeout";

        /// <summary>
        /// Matches the interface property PermissionsExpansionSkipInvalidIdentities, whose name
        /// carries an "Expansion" the key lacks.
        /// </summary>
        public const string PERMISSIONS_SKIP_INVALID_IDENTITIES = "Aldevel.Permissions.SkipInvalidIdentities";

        public const string SECURITY_ENTITY_SEND_TIMEOUT = "Aldevel.Security.SecurityEntitySendTimeout";

        public const string SECURITY_ENTITY_UPDATE_TIMEOUT = "Aldevel.Security.SecurityEntityUpdateTimeout";
        /// <summary>
        /// Obsolete without the error flag, so existing references still compile with a warning.
        /// </summary>
        [System.Obsolete("\"TOP_RESULTS_REPOSITORY_ITEM_PATH\" is deprecated.")]
        public const string TOP_RESULTS_REPOSITORY_ITEM_PATH = "Aldevel.TopResults.FolderPath";

        public const string USE_ENCRYPTION_KEYS_FILE_STORAGE = "Aldevel.Encryption.UseEncryptionKeysFileStorage";

        public const string USE_LEGACY_DYNAMIC_PLACEHOLDER_ID = "Aldevel.UI.UseLegacyDynamicPlaceholderId";

        /// <summary>
        /// The last four keys share the Aldevel.Framework and Aldevel.Url groups rather than
        /// Indexing or Cloud.
        /// </summary>
        public const string DATABASE_PROPERTY_NAME = "Aldevel.Framework.DatabasePropertyName";

        public const string WRITE_TO_PROPERTY_STORE_DISABLED = "Aldevel.Framework.WriteToPropertyStoreDisabled";

        public const string CRITICAL_EXCEPTIONS_DISABLED = "Aldevel.Framework.CriticalExceptionsDisabled";

        public const string USE_SERVER_URL_FROM_CONFIGURATION = "Aldevel.Url.UseServerUrlFromConfiguration";
    }

    /// <summary>
    /// Counts and sizes are int, switches are bool, and every delay, interval, timeout and cache
    /// expiry is a TimeSpan, so an implementation must turn raw setting text into those types. All
    /// members are get-only. DataFolder, DefaultIndexType, ParallelIndexingEnabled, XdbEnabled and
    /// PublishingIndexUpdateBatchSize match SitecoreSettingNames by name, and the other properties
    /// match AldevelSettingNames.
    /// </summary>
    public interface IAldevelSettings {
        /// <summary>
        /// Its key sits under the Aldevel.Indexing group although this property name has no
        /// Indexing prefix.
        /// </summary>
        bool AllowSearchItemCrawling {
            get;
        }

        bool PreserveMethodOnRedirect {
            get;
        }

        string CloudAuthorizationEndpointUri {
            get;
        }

        string CloudIndexingEndpointUri {
            get;
        }

        string CloudPlatformEndpointUri {
            get;
        }

        string CloudUsageAnalyticsEndpointUri {
            get;
        }

        string CloudApiEndpointUri {
            get;
        }

        System.TimeSpan CriticalIndexingExceptionRetryDelay {
            get;
        }

        /// <summary>
        /// SitecoreSettingDefaultValues holds "/data" under the same constant name as the key for
        /// this setting.
        /// </summary>
        string DataFolder {
            get;
        }

        string DefaultIndexType {
            get;
        }

        /// <summary>
        /// The "Get" in GetFieldPageSize and the page sizes that follow is part of the setting
        /// name; these are int properties, not methods.
        /// </summary>
        int GetFieldPageSize {
            get;
        }

        int GetOrganizationPageSize {
            get;
        }

        System.TimeSpan GetOrganizationStatusCacheExpiry {
            get;
        }

        /// <summary>
        /// The property says "Sources" while its key, under GET_SOURCE_PAGE_SIZE, says "Source".
        /// </summary>
        int GetSourcesPageSize {
            get;
        }

        int GetSecurityEntityPageSize {
            get;
        }

        int IndexingCleanUpPageSize {
            get;
        }

        int IndexingAddDocumentBatchSize {
            get;
        }

        System.TimeSpan IndexingBatchTimeout {
            get;
        }

        int IndexingDeleteDocumentBatchSize {
            get;
        }

        bool IndexingCommittedDocumentsPollingEnabled {
            get;
        }

        System.TimeSpan IndexingCommittedDocumentsPollingInterval {
            get;
        }

        System.TimeSpan IndexingCommittedDocumentsMaximumPollingInterval {
            get;
        }

        System.TimeSpan IndexingCommittedDocumentsPollingTimeout {
            get;
        }

        bool IndexingDeletedDocumentsPollingEnabled {
            get;
        }

        System.TimeSpan IndexingDeletedDocumentsPollingInterval {
            get;
        }

        System.TimeSpan IndexingDeletedDocumentsMaximumPollingInterval {
            get;
        }

        System.TimeSpan IndexingDeletedDocumentsPollingTimeout {
            get;
        }

        System.TimeSpan IndexingDeleteOldDocumentsDelay {
            get;
        }

        System.TimeSpan IndexingOrganizationProvisioningPollingInterval {
            get;
        }

        System.TimeSpan IndexingOrganizationProvisioningPollingTimeout {
            get;
        }

        bool IndexingPreferSourceSpecificFields {
            get;
        }

        bool IndexingPreserveMissingPermissionsOnDocument {
            get;
        }

        System.TimeSpan IndexingThreadCompletionInterval {
            get;
        }

        System.TimeSpan IndexingThreadCompletionTimeout {
            get;
        }

        System.TimeSpan IndexStatisticsCacheExpiry {
            get;
        }

        System.TimeSpan PermissionsExpansionThreadCompletionInterval {
            get;
        }

        System.TimeSpan PermissionsExpansionThreadCompletionTimeout {
            get;
        }

        System.TimeSpan PermissionsExpansionValidationInterval {
            get;
        }

        System.TimeSpan PermissionsExpansionValidationTimeout {
            get;
        }

        System.TimeSpan SecurityEntitySendTimeout {
            get;
        }

        System.TimeSpan SecurityEntityUpdateTimeout {
            get;
        }

        bool FetchLicenseFromCloud {
            get;
        }

        int ImageDimensionValidationThreshold {
            get;
        }

        int MaximumOldDiagnosticPackagesToKeep {
            get;
        }

        int MinimumImageDimensionToIndex {
            get;
        }

        bool ParallelIndexingEnabled {
            get;
        }

        bool PingHomeEnabled {
            get;
        }

        bool XdbEnabled {
            get;
        }

        int PermissionsExpansionUpdateBatchSize {
            get;
        }

        bool PermissionsExpansionSkipInvalidIdentities {
            get;
        }

        /// <summary>
        /// SitecoreSettingDefaultValues holds 100 under the same constant name as this setting's
        /// key.
        /// </summary>
        int PublishingIndexUpdateBatchSize {
            get;
        }

        bool QueryCountEnabled {
            get;
        }
        /// <summary>
        /// Obsolete without the error flag, so implementations and callers still compile with a
        /// warning.
        /// </summary>
        [System.Obsolete("\"TopResultsRepositoryItemPath\" is deprecated.")]
        string TopResultsRepositoryItemPath {
            get;
        }

        bool UseEncryptionKeysFileStorage {
            get;
        }

        bool UseLegacyDynamicPlaceholderId {
            get;
        }

        string DatabasePropertyName {
            get;
        }

        bool WriteToPropertyStoreDisabled {
            get;
        }

        bool CriticalExceptionsDisabled {
            get;
        }

        bool UseServerUrlFromConfiguration {
            get;
        }
    }

    /// <summary>
    /// DialogUrl is the only member with a setter, so it is the one value a handler can change
    /// through this contract, and AbortPipeline is its only method.
    /// </summary>
    public interface IGetRenderingDatasourceArgs {
        Databases.IDatabaseWrapper ContentDatabase {
            get;
        }

        string ContextItemPath {
            get;
        }

        string CurrentDatasource {
            get;
        }

        string DialogUrl {
            get;
            set;
        }

        Items.IItem RenderingItem {
            get;
        }

        void AbortPipeline();
    }

    /// <summary>
    /// PreserveSections, DialogTitle and HandleName can be set, while Parameters and Fields are
    /// get-only, so callers change the field list through the returned objects rather than by
    /// replacing them.
    /// </summary>
    public interface IRenderingParametersFieldEditorOptions {
        bool PreserveSections {
            get;
            set;
        }

        string DialogTitle {
            get;
            set;
        }

        Sitecore.Shell.Applications.ContentEditor.FieldEditorParameters Parameters {
            get;
        }

        System.Collections.Generic.IEnumerable<Items.IFieldDescriptor> Fields {
            get;
        }

        string HandleName {
            get;
            set;
        }

        /// <summary>
        /// Returns the options as a single string; which members it includes depends on the
        /// implementation.
        /// </summary>
        string ToUrlString();
    }

    /// <summary>
    /// "publish" and "security" are lower case while the other categories are capitalised, so a
    /// case-sensitive comparison must use these exact strings.
    /// </summary>
    public static class JobConstants {
        public const string CLEAN_UP_JOB_CATEGORY = "CleanUp";

        public const string INSTALLING_JOB_CATEGORY = "Install";

        public const string PUBLISHING_JOB_CATEGORY = "publish";

        public const string INDEXING_JOB_CATEGORY = "Indexing";

        public const string SECURITY_JOB_CATEGORY = "security";

        public const string CLEAN_UP_UNUSED_RESOURCES_JOB_MESSAGE = "Clean up unused resources.";

        public const string REBUILD_JOB_MESSAGE = "Index Rebuild";

        /// <summary>
        /// The message templates use composite-format placeholders. REFRESH_PATH_JOB_MESSAGE needs
        /// two arguments and the others with {0} need one, and string.Format throws FormatException
        /// when an argument is missing.
        /// </summary>
        public const string REFRESH_JOB_MESSAGE = "Index Refresh for {0}";

        public const string REFRESH_PATH_JOB_MESSAGE = "Index Refresh for {0} starting at {1}";

        public const string REBUILD_JOB_FOR_INDEX_MESSAGE = "Index Rebuild for {0}";

        public const string REBUILD_EXPANDED_PERMISSIONS_JOB_MESSAGE = "Rebuild expanded permissions";

        public const string RUNNING_JOB_STATUS = "Running";

        /// <summary>
        /// UPDATE_JOB_FOR_INDEX_MESSAGE begins with the same text as UPDATE_JOB_TAG, followed by "
        /// for {0}".
        /// </summary>
        public const string UPDATE_JOB_TAG = "Aldevel Update Job";

        public const string UPDATE_JOB_FOR_INDEX_MESSAGE = "Aldevel Update Job for {0}";
    }

    /// <summary>
    /// Each value is a key in a property store, so renaming one loses track of data already saved
    /// under the old key.
    /// </summary>
    public static class PropertyStoreConstants {
        public const string ENCRYPTION_KEYS = "encryptionKeys";

        public const string LAST_CLEANUP_DATE_KEY = "lastCleanupDate";

        public const string LAST_PERMISSION_REBUILD_DATE_KEY = "lastPermissionRebuildDate";

        public const string LAST_UPDATED_COLLECTION_NAME_KEY = "lastUpdatedCollectionName";

        public const string LAST_FIELDS_UPDATE_KEY = "lastFieldsUpdateDate";

        /// <summary>
        /// The key text does not follow the constant name: LAST_REBUILD_METADATA_KEY holds
        /// "lastRebuildDate", and the clean-up key holds "lastRebuildCleanUpBeginDate".
        /// </summary>
        public const string LAST_REBUILD_METADATA_KEY = "lastRebuildDate";

        public const string LAST_REBUILD_END_METADATA_KEY = "lastRebuildEndDate";

        public const string LAST_REBUILD_CLEANUP_METADATA_KEY = "lastRebuildCleanUpBeginDate";

        public const string LAST_REBUILD_CLEANUP_END_METADATA_KEY = "lastRebuildCleanUpEndDate";

        public const string LAST_REPORTED_SEARCH_PROVIDER_ACTIVITY = "lastReportedSearchProviderActivity";

        public const string LAST_REPORTED_SEARCH_PROVIDER_STATISTICS = "lastReportedSearchProviderStatistics";

        public const string LAST_SETUP_REQUIREMENTS = "lastSetupRequirements";

        public const string LAST_CRITICAL_INDEXING_EXCEPTION = "lastCriticalIndexingException";

        public const string CRITICAL_INDEXING_EXCEPTIONS = "criticalIndexingExceptions";

        public const string LAST_UPDATED_SECURITY_PROVIDER_NAME = "lastUpdatedSecurityProvider";

        public const string UNUSED_FIELDS_COUNT = "unusedFieldCount";

        public const string SECURITY_PROVIDER_CONVERSION_STEP = "securityProviderConversionStep";

        /// <summary>
        /// SITECORE_USERNAME_KEY and SITECORE_PASSWORD_KEY share their values with the element
        /// names of the same meaning in AldevelIndexConfigurationXmlConstants.
        /// </summary>
        public const string SITECORE_USERNAME_KEY = "sitecoreUsername";

        public const string SITECORE_PASSWORD_KEY = "sitecorePassword";

        public const string TOP_RESULTS_LAST_UPDATE_HASH_CODE = "topResultsLastUpdateHashCode";
    }

    /// <summary>
    /// Each default has the same constant name as its key in SitecoreSettingNames, which is the
    /// only link between the two classes.
    /// </summary>
    public static class SitecoreSettingDefaultValues {
        public const string DATA_FOLDER = "/data";

        public const string DEFAULT_INDEX_TYPE = "";

        public const int PUBLISHING_INDEX_UPDATE_BATCH_SIZE = 100;
    }

    /// <summary>
    /// Names of standard Sitecore settings, as opposed to the add-on's own Aldevel.* settings.
    /// </summary>
    public static class SitecoreSettingNames {
        public const string DATA_FOLDER = "DataFolder";

        public const string DEFAULT_INDEX_TYPE = "ContentSearch.DefaultIndexType";

        /// <summary>
        /// PARALLEL_INDEXING_ENABLED, PUBLISHING_INDEX_UPDATE_BATCH_SIZE and XDB_ENABLED are dotted
        /// Sitecore keys, while DATA_FOLDER is a single word.
        /// </summary>
        public const string PARALLEL_INDEXING_ENABLED = "ContentSearch.ParallelIndexing.Enabled";

        public const string PUBLISHING_INDEX_UPDATE_BATCH_SIZE = "IndexUpdate.Publishing.BatchSize";

        public const string XDB_ENABLED = "Xdb.Enabled";
    }
}

namespace Aldevel.Framework.CNL {
    /// <summary>
    /// Flags means the values combine bit by bit: Default is 7, which is Access 1, Assign 2 and
    /// Instantiated 4 all set together.
    /// </summary>
    [System.Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default is declared before the single bits it combines, so changing any single value
        /// also means recomputing 7.
        /// </summary>
        Default = 7,
        Access = 1,
        Assign = 2,
        Instantiated = 4,
    }

    /// <summary>
    /// The values run from 0 to 3 without gaps, and any stored or serialized number depends on this
    /// order.
    /// </summary>
    public enum AssertionConditionType {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// The delegate type is nested in TTLCache and uses the same two type arguments, so a factory
    /// and the caches it returns must agree on TIdentifier and TElement.
    /// </summary>
    public interface IStaticTTLCacheFactory<TIdentifier, TElement> {
        /// <summary>
        /// Takes the delegate as its only input, so each call can supply a different way of getting
        /// items.
        /// </summary>
        TTLCache<TIdentifier, TElement> GetCache(TTLCache<TIdentifier, TElement>.ObtainItemDelegate p_ObtainItemDelete);
    }
}
