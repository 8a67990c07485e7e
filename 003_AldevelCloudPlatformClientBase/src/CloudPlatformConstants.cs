namespace Aldevel.CloudPlatformClientBase
{
	/// <summary>
	/// The field's types the Cloud Platform support
	/// </summary>
	public enum CloudFieldTypes
	{
		/// <summary>
		/// The long type
		/// </summary>
		LONG,
		/// <summary>
		/// The long 64 type
		/// </summary>
		LONG_64,

		/// <summary>
		/// The double type
		/// </summary>
		DOUBLE,

		/// <summary>
		/// The date type
		/// </summary>
		DATE,

		/// <summary>
		/// The string type
		/// </summary>
		STRING,
	}

	/// <summary>
	/// The attribute names match the template constants below; changing one without the other makes
	/// them differ.
	/// </summary>
	public enum CloudOrganizationType
	{
		/// <summary>
		/// Both templates use the same name, so an organization and its license are created from
		/// matching templates.
		/// </summary>
		[CloudObjects.OrganizationTemplate("SitecoreOnPremiseFreeEdition")]
		[CloudObjects.LicenseTemplate("SitecoreOnPremiseFreeEdition")]
		OnPremiseFreeEdition = 1,
		[CloudObjects.OrganizationTemplate("SitecoreCloudTrialEdition")]
		[CloudObjects.LicenseTemplate("SitecoreCloudTrialEdition")]
		CloudTrial = 2,
		/// <summary>
		/// Unknown is 0, the default value of this enum, so an unset field reads as Unknown and has
		/// no template attributes.
		/// </summary>
		Unknown = 0
	}

	/// <summary>
	/// The constants related to the CloudPlatform
	/// </summary>
	public static class CloudPlatformConstants
	{
		/// <summary>
		/// The additional fields parameter name
		/// </summary>
		public const string ADDITIONAL_FIELDS_PARAMETER_NAME = "additionalFields";

		/// <summary>
		/// The batch action
		/// </summary>
		public const string BATCH_ACTION = "batch";

		/// <summary>
		/// The entities action
		/// </summary>
		public const string ENTITIES_ACTION = "entities";

		/// <summary>
		/// The fields action
		/// </summary>
		public const string FIELDS_ACTION = "fields";

		/// <summary>
		/// The fields batch action
		/// </summary>
		public const string FIELDS_BATCH_ACTION = BATCH_ACTION;

		/// <summary>
		/// The fields create action
		/// </summary>
		public const string FIELDS_CREATE_ACTION = "create";

		/// <summary>
		/// The fields update action
		/// </summary>
		public const string FIELDS_UPDATE_ACTION = "update";

		/// <summary>
		/// The fields delete action
		/// </summary>
		public const string FIELDS_DELETE_ACTION = "delete";

		/// <summary>
		/// The fields parameter name
		/// </summary>
		public const string FIELDS_PARAMETER_NAME = FIELDS_ACTION;

		/// <summary>
		/// The field mapping format for use when triggering a refresh on a source
		/// </summary>
		public const string FIELD_MAPPING_FORMAT = "%[{0}]";

		/// <summary>
		/// The file identifier parameter name
		/// </summary>
		public const string FILE_ID_PARAMETER_NAME = "fileId";

		/// <summary>
		/// The include mappings parameter name
		/// </summary>
		public const string INCLUDE_MAPPINGS_PARAMETER_NAME = "includeMappings";

		/// <summary>
		/// The indexes action
		/// </summary>
		public const string INDEXES_ACTION = "indexes";

		/// <summary>
		/// The "launch provisioning" action.
		/// </summary>
		public const string LAUNCH_PROVISIONING_ACTION = "launchprovisioning";

		/// <summary>
		/// The license parameter value
		/// </summary>
		public const string LICENSE_PARAMETER_VALUE = "license";

		/// <summary>
		/// The mappings action
		/// </summary>
		public const string MAPPINGS_ACTION = "mappings";

		/// <summary>
		/// The members action
		/// </summary>
		public const string MEMBERS_ACTION = "members";

		/// <summary>
		/// The monitoring endpoint
		/// </summary>
		public const string MONITORING_ENDPOINT = "monitoring";

		/// <summary>
		/// The monitoring health action
		/// </summary>
		public const string MONITORING_HEALTH_ACTION = "health";

		/// <summary>
		/// The older than action
		/// </summary>
		public const string OLDER_THAN_ACTION = "olderthan";

		/// <summary>
		/// The order ascending parameter value
		/// </summary>
		public const string ORDER_ASCENDING_PARAMETER_VALUE = "ASC";

		/// <summary>
		/// The order parameter name
		/// </summary>
		public const string ORDER_PARAMETER_NAME = "order";

		/// <summary>
		/// The organizations action
		/// </summary>
		public const string ORGANIZATIONS_ACTION = "organizations";

		/// <summary>
		/// The "global" action, (used to generate a global api key instead of a invididual organization one)
		/// </summary>
		public const string GLOBAL_ACTION = "global";

		/// <summary>
		/// The "regions" action, used to query the platform for a list of available regions.
		/// </summary>
		public const string REGIONS_ACTION = "regions";

		/// <summary>
		/// The organization status action
		/// </summary>
		public const string ORGANIZATION_STATUS_ACTION = "status";
		/// <summary>
		/// The resume organization action
		/// </summary>
		public const string RESUME_ORGANIZATION_ACTION = "resume";

		/// <summary>
		/// The page action
		/// </summary>
		public const string PAGE_ACTION = "page";

		/// <summary>
		/// The pages action
		/// </summary>
		public const string PAGES_ACTION = "pages";

		/// <summary>
		/// The page parameter name
		/// </summary>
		public const string PAGE_PARAMETER_NAME = PAGE_ACTION;

		/// <summary>
		/// The per page parameter name
		/// </summary>
		public const string PER_PAGE_PARAMETER_NAME = "perPage";

		/// <summary>
		/// The create organization name parameter name.
		/// </summary>
		public const string CREATE_ORGANIZATION_NAME_PARAMETER_NAME = "name";

		/// <summary>
		/// The organization content limit path
		/// </summary>
		public const string ORGANIZATION_CONTENT_LIMIT_PATH = "limits/content";

		/// <summary>
		/// The organization template cloud trial name used for OrganizationTemplate and License.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_LICENCE_TEMPLATE_CLOUD_TRIAL_TEMPLATE_NAME = "SitecoreCloudTrialEdition";

		/// <summary>
		/// The organization template on premise free edition name.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_LICENCE_TEMPLATE_ON_PREMISE_FREE_TEMPLATE_NAME = "SitecoreOnPremiseFreeEdition";

		/// <summary>
		/// The organization template default name.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_LICENCE_DEFAULT_TEMPLATE_NAME = CREATE_ORGANIZATION_WITH_LICENCE_TEMPLATE_ON_PREMISE_FREE_TEMPLATE_NAME;

		/// <summary>
		/// The create organization with organization template parameter name.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_ORGANIZATION_TEMPLATE_PARAMETER_NAME = "organizationTemplate";

		/// <summary>
		/// The organization template cloud trial name.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_ORGANIZATION_TEMPLATE_CLOUD_TRIAL_TEMPLATE_NAME = "SitecoreCloudTrialEdition";

		/// <summary>
		/// The organization template on premise free edition name.
		/// </summary>
		public const string CREATE_ORGANIZATION_WITH_ORGANIZATION_TEMPLATE_ON_PREMISE_FREE_TEMPLATE_NAME = "SitecoreOnPremiseFreeEdition";

		/// <summary>
		/// The organization template default name.
		/// </summary>
		public const string CREATE_ORGANIZATION_DEFAULT_ORGANIZATION_TEMPLATE_NAME = CREATE_ORGANIZATION_WITH_ORGANIZATION_TEMPLATE_ON_PREMISE_FREE_TEMPLATE_NAME;

		/// <summary>
		/// The refresh action
		/// </summary>
		public const string REFRESH_ACTION = "refresh";

		/// <summary>
		/// The refresh entity action
		/// </summary>
		public const string REFRESH_ENTITY_ACTION = "entity";

		/// <summary>
		/// The rest endpoint
		/// </summary>
		public const string REST_ENDPOINT = "rest";

		/// <summary>
		/// The rest raw option
		/// </summary>
		public const string REST_RAW_OPTION = "raw";

		/// <summary>
		/// The all security entity states constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_ALL = "";

		/// <summary>
		/// The disabled security entity state constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_DISABLED = "DISABLED";

		/// <summary>
		/// The in error security entity state constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_IN_ERROR = "IN_ERROR";

		/// <summary>
		/// The not updated security entity state constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_NOT_UPDATED = "NOT_UPDATED";

		/// <summary>
		/// The out of date security entity state constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_OUT_OF_DATE = "OUT_OF_DATE";

		/// <summary>
		/// The up to date security entity state constant
		/// </summary>
		public const string SECURITY_ENTITY_STATE_UP_TO_DATE = "UP_TO_DATE";

		/// <summary>
		/// The security provider endpoint action
		/// </summary>
		public const string SECURITY_PROVIDER_ACTION = "securityproviders";

		/// <summary>
		/// The security cache endpoint action
		/// </summary>
		public const string SECURITY_CACHE_ACTION = "securitycache";

		/// <summary>
		/// The security cache endpoint actions to change the status of the cache
		/// </summary>
		public const string SECURITY_CACHE_DISABLED_ACTION = "disabled";

		/// <summary>
		/// The security cache endpoint actions to change the status of the cache
		/// </summary>
		public const string SECURITY_CACHE_ENABLE_ACTION = "enable";

		/// <summary>
		/// The sortBy display name parameter value
		/// </summary>
		public const string SORT_BY_DISPLAY_NAME_PARAMETER_VALUE = "displayName";

		/// <summary>
		/// The sortBy name parameter value
		/// </summary>
		public const string SORT_BY_NAME_PARAMETER_VALUE = "name";

		/// <summary>
		/// The sortBy parameter name
		/// </summary>
		public const string SORT_BY_PARAMETER_NAME = "sortBy";

		/// <summary>
		/// The status parameter name
		/// </summary>
		public const string STATES_PARAMETER_NAME = "states";

		/// <summary>
		/// The providers endpoint action
		/// </summary>
		public const string PUSH_IDENTITY_PROVIDERS_ACTION = "providers";

		/// <summary>
		/// The mappings endpoint action
		/// </summary>
		public const string PUSH_IDENTITY_MAPPINGS_ACTION = MAPPINGS_ACTION;

		/// <summary>
		/// The permissions endpoint action
		/// </summary>
		public const string PUSH_IDENTITY_PERMISSIONS_ACTION = "permissions";

		/// <summary>
		/// The permissions endpoint batch action
		/// </summary>
		public const string PUSH_IDENTITY_PERMISSIONS_BATCH_ACTION = BATCH_ACTION;

		/// <summary>
		/// The sources action
		/// </summary>
		public const string SOURCES_ACTION = "sources";

		/// <summary>
		/// The source identifier parameter name
		/// </summary>
		public const string SOURCE_ID_PARAMETER_NAME = "sourceId";

		/// <summary>
		/// The authorization parameter name
		/// </summary>
		public const string AUTHORIZATION_PARAMETER_NAME = "Authorization";

		/// <summary>
		/// The authorization header prefix
		/// </summary>
		public const string AUTHORIZATION_HEADER_PREFIX = "Bearer ";

		/// <summary>
		/// The amazon server side encryption header name
		/// </summary>
		public const string AMZ_SERVER_SIDE_ENCRYPTION_HEADER_NAME = "x-amz-server-side-encryption";

		/// <summary>
		/// The amazon server side encryption header value
		/// </summary>
		public const string AMZ_SERVER_SIDE_ENCRYPTION_HEADER_VALUE = "AES256";

		/// <summary>
		/// The source rebuild parameter name
		/// </summary>
		public const string SOURCE_REBUILD_PARAMETER_NAME = "rebuild";

		/// <summary>
		/// The document limit exceeded error code
		/// </summary>
		public const string DOCUMENT_LIMIT_EXCEEDED = "DOCUMENT_LIMIT_EXCEEDED";

		/// <summary>
		/// The document limit exceeded error message
		/// </summary>
		public const string DOCUMENT_LIMIT_EXCEEDED_MESSAGE = "License document limit exceeded. Indexing operations are disabled.";

		/// <summary>
		/// The field already exists error message.
		/// </summary>
		public const string FIELD_ALREADY_EXISTS_MESSAGE = "FIELD_ALREADY_EXISTS";

		/// <summary>
		/// The error code indicating that the total size of fields in the batch was too large. 
		/// This is the case of the body is above 6MB in request size.
		/// </summary>
		public const string FIELD_BATCH_TOO_LARGE = "FIELD_BATCH_TOO_LARGE";

		/// <summary>
		/// The error code indicating that the maximum number of fields in the organization was reached.
		/// </summary>
		public const string TOO_MANY_FIELDS_IN_ORGANIZATION = "TOO_MANY_FIELDS_IN_ORGANIZATION";

		/// <summary>
		///  The index endpoint version
		/// </summary>
		public const string INDEXING_ENDPOINT_VERSION = "v1";

		/// <summary>
		/// the metadata mapping extraction method constant;
		/// </summary>
		public const string METADATA_MAPPING_EXTRACTION_METHOD = "METADATA";

		/// <summary>
		/// The common mapping kind
		/// </summary>
		public const string COMMON_MAPPING_KIND = "common";

		/// <summary>
		/// The documents action name
		/// </summary>
		public const string DOCUMENTS_ACTION = "documents";

		/// <summary>
		/// The license action name
		/// </summary>
		public const string LICENSE_ACTION = "license";

		/// <summary>
		/// The status action name
		/// </summary>
		public const string STATUS_ACTION = "status";

		/// <summary>
		/// The files action name
		/// </summary>
		public const string FILES_ACTION = "files";

		/// <summary>
		/// The delete children document parameter name
		/// </summary>
		public const string DELETE_CHILDREN_PARAMETER_NAME = "deleteChildren";

		/// <summary>
		/// The document id parameter name
		/// </summary>
		public const string DOCUMENT_ID_PARAMETER_NAME = "documentId";

		/// <summary>
		/// The ordering id parameter name
		/// </summary>
		public const string ORDERING_ID_PARAMETER_NAME = "orderingId";

		/// <summary>
		/// The queue delay parameter name
		/// </summary>
		public const string QUEUE_DELAY_PARAMETER_NAME = "queueDelay";

		/// <summary>
		/// The secured source parameter name
		/// </summary>
		public const string SECURED_SOURCE_VISIBILITY_PARAMETER_VALUE = "SECURED";

		/// <summary>
		/// The shared source visibility name
		/// </summary>
		public const string SHARED_SOURCE_VISIBILITY_PARAMETER_VALUE = "SHARED";

		/// <summary>
		/// The use page model parameter name.
		/// </summary>
		public const string USE_PAGE_MODEL_PARAMETER_NAME = "usePageModel";

		/// <summary>
		/// The error code indicating that the current security provider do not exist in the platform
		/// </summary>
		public const string SECURITY_PROVIDER_DOES_NOT_EXIST = "SECURITY_PROVIDER_DOES_NOT_EXIST";

		/// <summary>
		/// The source type Sitecore name
		/// </summary>
		public const string SITECORE_SOURCE_TYPE_NAME = "SITECORE";

		/// <summary>
		/// The error code indicating that the current source does not exist in the platform
		/// </summary>
		public const string SOURCE_DOES_NOT_EXIST = "SOURCE_DOES_NOT_EXIST";

		/// <summary>
		/// The status type parameter name used for specifying the type argument for source statuses
		/// </summary>
		public const string STATUS_TYPE_PARAMETER_NAME = "statusType";

		/// <summary>
		/// The start rebuild status type parameter value
		/// </summary>
		public const string START_REBUILD_STATUS_PARAMETER_VALUE = "REBUILD";

		/// <summary>
		/// The stop rebuild status type parameter value
		/// </summary>
		public const string STOP_REBUILD_STATUS_PARAMETER_VALUE = "IDLE";

		/// <summary>
		/// The default maximum cloud body size
		/// </summary>
		public const int DEFAULT_MAXIMUM_CLOUD_BODY_SIZE = 6291456;

		/// <summary>
		/// The default large file size threshold
		/// </summary>
		public const long DEFAULT_LARGE_FILE_SIZE_THRESHOLD = 2097152;

		/// <summary>
		/// The default date format used in documents processed by the Cloud Platform
		/// </summary>
		public const string DOCUMENT_DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

		/// <summary>
		/// The invalid token error code.
		/// </summary>
		public const string INVALID_TOKEN_ERROR_CODE = "INVALID_TOKEN";

		/// <summary>
		/// The access denied error code, this is returned when the following privileges are not met:
		///     Indexing Source VIEW EDIT
		///     Indexing Document VIEW EDIT
		///     Field VIEW EDIT
		///     
		/// </summary>
		public const string ACCESS_DENIED_ERROR_CODE = "ACCESS_DENIED";

		/// <summary>
		/// The organization template not found
		/// </summary>
		public const string ORGANIZATION_TEMPLATE_NOT_FOUND_ERROR_CODE = "ORGANIZATION_TEMPLATE_NOT_FOUND";

		/// <summary>
		/// The organization is paused error code.
		/// </summary>
		public const string ORGANIZATION_IS_PAUSED = "ORGANIZATION_IS_PAUSED";

		/// <summary>
		/// The unauthorized organization template error code
		/// </summary>
		public const string UNAUTHORIZED_ORGANIZATION_TEMPLATE = "UNAUTHORIZED_ORGANIZATION_TEMPLATE";
		/// <summary>
		/// The use virtual host style url parameter name
		/// </summary>
		public const string USE_VIRTUAL_HOSTED_STYLE_URL = "useVirtualHostedStyleUrl";

		/// <summary>
		/// API keys related constants
		/// </summary>
		public static class ApiKeys
		{
			/// <summary>
			/// The api keys action name
			/// </summary>
			public const string ACTION = "apikeys";

			/// <summary>
			/// The API key template id query string parameter
			/// </summary>
			public const string API_KEY_TEMPLATE_ID_QUERY_PARAMETER = "apiKeyTemplateId";

			/// <summary>
			/// The api key display name.
			/// </summary>
			public const string CONFIGURATION_API_KEY_DISPLAY_NAME = "Aldevel for Sitecore Configuration API key";

			/// <summary>
			/// The search api key display name.
			/// </summary>
			public const string SEARCH_API_KEY_DISPLAY_NAME = "Aldevel for Sitecore Search API key";

			/// <summary>
			/// The API key description.
			/// </summary>
			public const string CONFIGURATION_API_KEY_DESCRIPTION = "Configuration API key generated by the Aldevel for Sitecore installation wizard.";

			/// <summary>
			/// The API key description.
			/// </summary>
			public const string SEARCH_API_KEY_DESCRIPTION = "Search API key generated by the Aldevel for Sitecore installation wizard.";

			/// <summary>
			/// Cloud and on-premises organizations use different key templates, each with a
			/// configuration and a search variant.
			/// </summary>
			public static class Templates
			{
				/// <summary>
				/// The name of the API key template used for the generation of global Csc config keys
				/// </summary>
				public const string CLOUD_CONFIGURATION = "SitecoreCloudConfiguration";

				/// <summary>
				/// The name of the API key template used for the generation of global Csc search keys
				/// </summary>
				public const string CLOUD_SEARCH = "SitecoreCloudSearch";

				/// <summary>
				/// The name of the API key template used for the generation of on premise Csc config keys
				/// </summary>
				public const string ONPREM_CONFIGURATION = "SitecoreOnPremConfiguration";

				/// <summary>
				/// The name of the API key template used for the generation of on premise Csc search keys
				/// </summary>
				public const string ONPREM_SEARCH = "SitecoreOnPremSearch";
			}
		}

		/// <summary>
		/// Privileges related constants
		/// </summary>
		public static class Privileges
		{
			/// <summary>
			/// Privileges owners related constants
			/// </summary>
			public static class Owners
			{
				/// <summary>
				/// The platform owner constant
				/// </summary>
				public const string PLATFORM = "PLATFORM";

				/// <summary>
				/// The search api owner constant
				/// </summary>
				public const string SEARCH_API = "SEARCH_API";

				/// <summary>
				/// The analytics owner constant
				/// </summary>
				public const string ANALYTICS = "USAGE_ANALYTICS";
			}

			/// <summary>
			/// Privileges types related constants
			/// </summary>
			public static class Types
			{
				/// <summary>
				/// The view type
				/// </summary>
				public const string VIEW = "VIEW";

				/// <summary>
				/// the edit type
				/// </summary>
				public const string EDIT = "EDIT";
			}

			/// <summary>
			/// Privileges resources related constants
			/// </summary>
			public static class Resources
			{
				/// <summary>
				/// The analytics data resource constant
				/// </summary>
				public const string ANALYTICS_DATA = "ANALYTICS_DATA";

				/// <summary>
				/// The organization resource constant
				/// </summary>
				public const string ORGANIZATION = "ORGANIZATION";

				/// <summary>
				/// The indexing-source constant
				/// </summary>
				public const string SOURCE = "SOURCE";

				/// <summary>
				/// The security cache resource constant
				/// </summary>
				public const string SECURITY_CACHE = "SECURITY_CACHE";

				/// <summary>
				/// The security provider resource constant
				/// </summary>
				public const string SECURITY_PROVIDER = "SECURITY_PROVIDER";
			}

			/// <summary>
			/// Privileges features related constants
			/// </summary>
			public static class Features
			{
				/// <summary>
				/// The analytics query suggestions feature.
				/// </summary>
				public const string ANALYTICS_QUERY_SUGGESTIONS = "QUERY_SUGGEST";

				/// <summary>
				/// The impersonate feature.
				/// </summary>
				public const string IMPERSONATE = "IMPERSONATE";

				/// <summary>
				/// The execute query feature.
				/// </summary>
				public const string EXECUTE_QUERY = "EXECUTE_QUERY";
			}
		}
	}
}
