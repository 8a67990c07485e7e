/*
 * Lists, creates and provisions platform organizations, lists regions, creates API keys and
 * resolves a push upload URL through clients built by a cloud platform client factory. Most public
 * methods build a platform configuration from the caller's access token and the configured
 * endpoint, get a client from the factory and convert the platform objects into base models.
 * Organization and region lists are cached per access token in the shared service cache, with
 * expirations read lazily from the service configuration file. A static dictionary, shared by
 * every instance, keeps a provisioning request from being sent twice for the same organization id.
 * Platform failures are mostly rethrown as AldevelApiException with an HTTP status and error code.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.CloudPlatformClientBase.Exceptions;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;
using Aldevel.Service.Api.Framework.Caching;
using Aldevel.Service.Api.Framework.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Configuration;
using Aldevel.Framework;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Sitecore.ContentSearch;
using Aldevel.Framework.Databases;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers {

	internal class OrganizationsServiceFetcher : IOrganizationsServiceFetcher {
		/// <summary>
		/// Default constructor that wires the concrete dependencies, including the shared service
		/// cache singleton and the critical exception handler instance, into the injectable
		/// constructor.
		/// </summary>
		internal OrganizationsServiceFetcher() : this(
			new CloudPlatformClientFactory(),
			ServiceCacheSingleton.ServiceCache,
			new AldevelSettings(new SettingsWrapper()),
			CriticalExceptionHandler.Instance,
			new ConfigurationFileHandler<ConfigServiceConfigurationValues>(new ConfigurationFilePathBuilder().BuildConfigServicePath(), new ConfigServiceConfigurationValuesXmlHandler()),
			new ConfiguratorFactory(),
			new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
			new AldevelIndexFetcher()) {
		}

		internal OrganizationsServiceFetcher(ICloudPlatformClientFactory p_CloudPlatformClientFactory,
			IMemoryCache p_ServiceCache,
			IAldevelSettings p_AldevelSettings,
			ICriticalExceptionHandler p_CriticalExceptionHandler,
			IConfigurationFileHandler<ConfigServiceConfigurationValues> p_ServiceConfigurationFileHandler,
			IConfiguratorFactory p_ConfiguratorFactory,
			IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory,
			IAldevelIndexFetcher p_AldevelIndexFetcher) {
			// Every dependency is checked before any field is set, so a half-built instance is
			// never created.
			Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
			Precondition.NotNull(p_ServiceCache,         () => p_ServiceCache);
			Precondition.NotNull(p_AldevelSettings,              () => p_AldevelSettings);
			Precondition.NotNull(p_CriticalExceptionHandler,   () => p_CriticalExceptionHandler);
			Precondition.NotNull(p_ServiceConfigurationFileHandler, () => p_ServiceConfigurationFileHandler);
			Precondition.NotNull(p_ConfiguratorFactory, () => p_ConfiguratorFactory);
			Precondition.NotNull(p_AldevelIndexConfigurationFactory,	() => p_AldevelIndexConfigurationFactory);
			Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

			m_CloudPlatformClientFactory         = p_CloudPlatformClientFactory;
			m_ServiceCache                       = p_ServiceCache;
			m_ServiceConfigurationFileHandler    = p_ServiceConfigurationFileHandler;
			m_AldevelSettings                      = p_AldevelSettings;
			m_CriticalExceptionHandler           = p_CriticalExceptionHandler;
			m_ConfiguratorFactory                = p_ConfiguratorFactory;
			m_AldevelIndexConfigurationFactory     = p_AldevelIndexConfigurationFactory;
			m_AldevelIndexFetcher                  = p_AldevelIndexFetcher;

			// These values are resolved on first use, not at construction, so creating a fetcher
			// never reads the configuration file. Each value is then fixed for the life of this
			// instance.
			m_OrganizationConfigurator               = new Lazy<IOrganizationConfigurator>(GetOrganizationConfigurator);
			m_FetchOrganizationsCacheExpiration = new Lazy<TimeSpan>(GetFetchOrganizationsCacheExpiration);
			m_RegionsCacheExpiration          = new Lazy<TimeSpan>(GetFetchRegionsCacheExpiration);
		}

		/// <summary>
		/// Filters the cached list on display name or id, ignoring case. The filter is deferred
		/// over that list and is only applied when the result is enumerated.
		/// </summary>
		public IEnumerable<OrganizationInfoBaseModel> GetOrganizations(string p_AccessToken, int? p_PageNumber, string p_Filter) {
			Precondition.NotEmpty(p_AccessToken, () => p_AccessToken);

			var organizations = GetOrAddCachedOrganizations(p_AccessToken).Where(organization => organization.OrganizationDisplayName.ContainsIgnoreCase(p_Filter) || organization.OrganizationId.ContainsIgnoreCase(p_Filter));

			// A null page number returns every matching organization without paging.
			if (p_PageNumber == null) {
				return organizations;
			}

			if (p_PageNumber < 0) {
				s_Logger.Error("The pageNumber parameter must be a positive number.");
				throw new AldevelApiException(HttpStatusCode.PreconditionFailed, "INVALID_PAYLOAD", "The pageNumber parameter must be a positive number.");
			}

			// Pages are zero-based. With a page size of 20, page 2 skips 40 entries and takes up
			// to 20. A page past the end yields an empty sequence.
			return organizations.Skip(p_PageNumber.Value * m_AldevelSettings.GetOrganizationPageSize).Take(m_AldevelSettings.GetOrganizationPageSize);
		}

		/// <summary>
		/// Uses the same predicate as GetOrganizations, so this total matches the entries that
		/// paging walks through.
		/// </summary>
		public int GetOrganizationsTotalEntries(string p_AccessToken, string p_Filter) {
			Precondition.NotEmpty(p_AccessToken, () => p_AccessToken);

			return GetOrAddCachedOrganizations(p_AccessToken).Count(organization => organization.OrganizationDisplayName.ContainsIgnoreCase(p_Filter) || organization.OrganizationId.ContainsIgnoreCase(p_Filter));
		}

		public OrganizationCreatedBaseModel CreateOrganization(string p_Name, string p_AccessToken, string p_PlatformEndpoint, string p_Template) {
			Precondition.NotEmpty(p_Name, () => p_Name);
			Precondition.NotEmpty(p_AccessToken, () => p_AccessToken);
			// The new organization's name is passed as the configuration's organization id.
			var cloudPlatformConfiguration = GetCloudPlatformConfiguration(p_AccessToken, p_Name);
			// The caller's endpoint replaces the default only when its host matches a known
			// region's main endpoint. This check may fetch regions with the same token.
			if (IsExistingCloudPlatformUri(p_PlatformEndpoint, p_AccessToken)) {
				cloudPlatformConfiguration.CloudPlatformUri = p_PlatformEndpoint;
			}

			var client = m_CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration);

			// An empty template falls back to the default template id.
			var organizationTemplate = GetTemplateToUse(p_Template);

			OrganizationInfo organizationInfo;
			try {
				organizationInfo = client.CreateOrganization(p_Name, organizationTemplate);
			} catch (InvalidOrganizationTemplateException exception) {
				s_Logger.Error("An error occurred when creating the organization with the given template.", exception);
				// A rejected template is reported as NotFound with the platform's message.
				throw new AldevelApiException(HttpStatusCode.NotFound, "INVALID_PAYLOAD", exception.Message);
			}
			return new OrganizationCreatedBaseModel() {
				OrganizationId = organizationInfo.Id,
			};
		}

		public ApiKeysBaseModel CreateApiKeys(string p_AccessToken, string p_OrganizationId, string p_NameSuffix, string p_PlatformEndpoint) {
			Precondition.NotEmpty(p_AccessToken,    () => p_AccessToken);
			Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

			var cloudPlatformConfiguration = GetCloudPlatformConfiguration(p_AccessToken, p_OrganizationId);
			if (IsExistingCloudPlatformUri(p_PlatformEndpoint, p_AccessToken)) {
				cloudPlatformConfiguration.CloudPlatformUri = p_PlatformEndpoint;
			}
			var client = m_CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration);
			// The license decides whether cloud or on-premises key templates are used, and a
			// missing license is treated as an unknown organization id.
			var license = client.GetLicense(p_OrganizationId);
			if (license == null) {
				s_Logger.Error("An error has occurred while getting the license of the provided organization: {0}.", p_OrganizationId);
				throw new AldevelApiException(HttpStatusCode.NotFound, "INVALID_PAYLOAD", "Invalid OrganizationId");
			}

			try {
				// The configuration key is created before the search key. A failure in either is
				// mapped to a BadRequest error.
				return new ApiKeysBaseModel() {
					ConfigurationApiKey = CreateConfigurationApiKey(client, license.IsCloud, p_NameSuffix),
					SearchApiKey = CreateSearchApiKey(client, license.IsCloud, p_NameSuffix)
				};
			} catch (CriticalException) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", INVALID_ACCESS_TOKEN_ERROR_MESSAGE);
			} catch (HttpClientException exception) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", exception.Message);
			}
		}

		/// <summary>
		/// Returns false without calling the platform when this organization id is already marked
		/// as provisioning in this process. The mark stays after a successful start and is removed
		/// only on failure or by ClearOrganizationProvisioningDictionary.
		/// </summary>
		public bool StartOrganizationProvisioning(string p_AccessToken, string p_OrganizationId) {
			Precondition.NotEmpty(p_AccessToken, () => p_AccessToken);
			Precondition.NotEmpty(p_OrganizationId, () => p_OrganizationId);

			CloudPlatformConfiguration cloudPlatformConfiguration = GetCloudPlatformConfiguration(p_AccessToken, p_OrganizationId);
			ICloudPlatformClient client = m_CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration);
			// The id is marked before the call, so concurrent callers for the same id see false
			// while the first request is in flight.
			var start = ShouldStartOrganizationProvisioning(p_OrganizationId);
			if (start) {
				try {
					client.StartOrganizationProvisioning();
				} catch (HttpClientException exception) {
					// The mark is cleared on any failure so that a later request can retry.
					RemoveProvisionedOrganization(p_OrganizationId);
					var responseBody = exception.GetResponseBodyObject();
					// Only this platform error code becomes CouldNotLaunchProvisioningException.
					// Other HTTP errors are rethrown unchanged.
					if (responseBody.ErrorCode == "CANNOT_PROVISION_ORGANIZATION") {
						s_Logger.Error(responseBody.Message);
						throw new CouldNotLaunchProvisioningException(responseBody.ErrorCode, responseBody.Message);
					}

					throw;
				} catch {
					RemoveProvisionedOrganization(p_OrganizationId);
					throw;
				}
			}
			return start;
		}

		public IList<RegionConfigBaseModel> GetRegions(string p_AccessToken) {
			Precondition.NotEmpty(p_AccessToken, () => p_AccessToken);
			// The cache key joins the constant and the token, so each token gets its own cached
			// region list. The platform is called only on a miss.
			return m_ServiceCache.GetOrAdd(string.Format("{0}-{1}", FETCH_REGIONS_CACHE_KEY, p_AccessToken), m_RegionsCacheExpiration.Value, () => FetchRegionsFromPlatform(p_AccessToken));
		}

		/// <summary>
		/// Uses the default index configuration rather than a caller token, so it returns a null
		/// URL when no Aldevel search index exists.
		/// </summary>
		public PushApiUploadUrlModel GetPushApiUploadUrl() {
			string pushApiUploadUrl = null;
			var client = GetCloudPlatformClient();
			if (client != null) {
				try {
					Uri baseEndpointUri = new Uri(client.GetFileUploadInfo().UploadUri);
					// Keeps only the scheme, host and any port of the upload URI, dropping its
					// path and query.
					pushApiUploadUrl = baseEndpointUri.GetLeftPart(UriPartial.Authority);
				} catch (HttpClientException exception) {
					// If organization is paused, we cannot get the information required (uploadUri) to make the request.
					// When we receive this error code returned by the platform, we should drop the error and return empty push api base url.
					// If we have any other error codes returned by the platform, we want to throw the exception.
					if (exception.GetResponseBodyObject().ErrorCode != "ORGANIZATION_IS_PAUSED") {
						throw;
					}
				} catch (CriticalException) {
					// On a critical error, we also return empty push api base url.
				}
			}

			return new PushApiUploadUrlModel {
				PushApiUploadUrl = pushApiUploadUrl
			};
		}

		/// <summary>
		/// Cached per token like the regions. On a miss the whole organization list is fetched and
		/// stored.
		/// </summary>
		private IList<OrganizationInfoBaseModel> GetOrAddCachedOrganizations(string p_AccessToken) {
			return m_ServiceCache.GetOrAdd(string.Format("{0}-{1}", FETCH_ORGANIZATIONS_CACHE_KEY,p_AccessToken), m_FetchOrganizationsCacheExpiration.Value, () => FetchOrganizationsFromPlatform(p_AccessToken));
		}

		private ApiKeyBaseModel CreateConfigurationApiKey(ICloudPlatformClient p_Client, bool p_IsCloud, string p_NameSuffix) {
			// Cloud licenses get the cloud template id; any other license gets the on-premises
			// one.
			string templateId = p_IsCloud ? "SitecoreCloudConfiguration" : "SitecoreOnPremConfiguration";
			string displayName = GetApiKeyDisplayName("Aldevel for Sitecore Configuration API key", p_NameSuffix);

			var apiKeyConfigurationFromTemplate = p_Client.CreateApiKeyFromTemplate(templateId, displayName, "Configuration API key generated by the Aldevel for Sitecore installation wizard.");

			return ConvertApiKeyConfig(apiKeyConfigurationFromTemplate);
		}

		private ApiKeyBaseModel CreateSearchApiKey(ICloudPlatformClient p_Client, bool p_IsCloud, string p_NameSuffix) {
			string templateId = p_IsCloud ? "SitecoreCloudSearch" : "SitecoreOnPremSearch";
			string displayName = GetApiKeyDisplayName("Aldevel for Sitecore Search API key", p_NameSuffix);

			var apiKeyConfigurationFromTemplate = p_Client.CreateApiKeyFromTemplate(templateId, displayName, "Search API key generated by the Aldevel for Sitecore installation wizard.");

			return ConvertApiKeyConfig(apiKeyConfigurationFromTemplate);
		}

		/// <summary>
		/// Example: suffix "prod" gives "Aldevel for Sitecore Search API key for prod"; a null or
		/// empty suffix leaves the name unchanged.
		/// </summary>
		private string GetApiKeyDisplayName(string p_DisplayName, string p_NameSuffix) {
			if (String.IsNullOrEmpty(p_NameSuffix)) {
				return p_DisplayName;
			} else {
				return string.Format("{0} for {1}", p_DisplayName, p_NameSuffix);
			}
		}

		private ApiKeyBaseModel ConvertApiKeyConfig(ApiKeyConfig p_ApiKeyConfig) {
			return new ApiKeyBaseModel() {
				Description = p_ApiKeyConfig.Description,
				Id = p_ApiKeyConfig.Id,
				DisplayName = p_ApiKeyConfig.DisplayName,
				Value = p_ApiKeyConfig.Value
			};
		}

		private string GetTemplateToUse(string p_Template) {
			// Both null and empty select the default trial template.
			return string.IsNullOrEmpty(p_Template) ? "SitecoreCloudTrialEdition" : p_Template;
		}

		private IList<OrganizationInfoBaseModel> FetchOrganizationsFromPlatform(string p_AccessToken) {
			try {
				// Keeps only organizations that have a license marked as cloud, sorted by display
				// name without regard to case.
				var result =    from organization in FetchRegionalizedOrganizationsFromPlatform(p_AccessToken)
								where organization.License != null && organization.License.IsCloud
								orderby organization.OrganizationDisplayName.ToLowerInvariant()
								select organization;
				// ToList runs the deferred regional iteration inside this try block. Without it,
				// platform exceptions would escape after return and skip the mapping below.
				return result.ToList();
			} catch (CriticalException) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", INVALID_ACCESS_TOKEN_ERROR_MESSAGE);
			} catch (HttpClientException exception) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", exception.Message);
			}
		}

		private IEnumerable<OrganizationInfoBaseModel> FetchRegionalizedOrganizationsFromPlatform(string p_AccessToken) {
			// The configuration is built without an organization id, so the client calls are made
			// with the token alone.
			CloudPlatformConfiguration organizationCloudPlatformConfiguration = GetCloudPlatformConfiguration(p_AccessToken);
			ICloudPlatformClient cloudPlatformClient = GetCloudPlatformClient(organizationCloudPlatformConfiguration);

			// Only regions whose type is PRIMARY are queried. The region list comes from the same
			// per-token cache used by GetRegions.
			List<RegionConfigBaseModel> primaryRegions = (from regionConfig in GetRegions(p_AccessToken)
				where regionConfig.RegionType == PRIMARY_REGION_TYPE
				select regionConfig).ToList();

			foreach (var regionConfig in primaryRegions) {
				foreach (var organization in FetchOrganizationsByRegionIfAvailable(cloudPlatformClient, regionConfig)) {
					// Each organization is tagged with the region it was listed from.
					yield return ConvertToOrganizationBaseModel(organization, regionConfig.Region);
				}
			}
		}

		/// <summary>
		/// Only the MoveNext call is wrapped in the try, because C# does not allow a yield return
		/// inside a try block that has a catch clause. An HTTP failure ends this region's listing
		/// and logs an error; organizations already yielded are kept, and other regions still run.
		/// </summary>
		private IEnumerable<OrganizationInfo> FetchOrganizationsByRegionIfAvailable(ICloudPlatformClient p_CloudPlatformClient, RegionConfigBaseModel p_RegionConfig) {
			var organizations = p_CloudPlatformClient.GetOrganizationsByRegion(p_RegionConfig.RegionEndpoint);
			using (var organizationEnumerator = organizations.GetEnumerator()) {
				bool moveNext;
				do {
					try {
						moveNext = organizationEnumerator.MoveNext();
					} catch (HttpClientException exception) {
						s_Logger.Error("An error has occurred while trying to retrieve organizations from region '" + p_RegionConfig.RegionName + "'. Some organizations might not be available.", exception);
						// Stops this region only. The caller moves on to the next primary region.
						yield break;
					}
					if (moveNext) {
						yield return organizationEnumerator.Current;
					}
				} while (moveNext);
			}
		}

		private IList<RegionConfigBaseModel> FetchRegionsFromPlatform(string p_AccessToken) {
			try {
				var organizationCloudPlatformConfiguration = GetCloudPlatformConfiguration(p_AccessToken);
				// Converts each platform region into a base model. ToList forces the request
				// inside the try so that failures are mapped.
				return GetCloudPlatformClient(organizationCloudPlatformConfiguration).GetRegions()
					.Select(ConvertToRegionConfigModel)
					.ToList();
			} catch (CriticalException) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", INVALID_ACCESS_TOKEN_ERROR_MESSAGE);
			} catch (HttpClientException exception) {
				throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", exception.Message);
			}
		}
		
		/// <summary>
		/// Uses the default index configuration instead of a token. Returns null when no Aldevel
		/// search index is found.
		/// </summary>
		private ICloudPlatformClient GetCloudPlatformClient() {
			if (IsAldevelActivated()) {
				var cloudPlatformConfiguration = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration;
				return GetCloudPlatformClient(cloudPlatformConfiguration);
			}
			return null;
		}

		private ICloudPlatformClient GetCloudPlatformClient(CloudPlatformConfiguration p_CloudPlatformConfig) {
			return m_CloudPlatformClientFactory.GetCloudPlatformClient(p_CloudPlatformConfig);
		}

		/// <summary>
		/// An empty organization name leaves OrganizationId unset. The access token is stored as
		/// the configuration's API key.
		/// </summary>
		private CloudPlatformConfiguration GetCloudPlatformConfiguration(string p_AccessToken, string p_OrganizationName = "") {
			CloudPlatformConfiguration cloudPlatformConfiguration = new CloudPlatformConfiguration() {
				CloudPlatformUri = GetCloudPlatforEndpointUri()
			};

			if (!String.IsNullOrEmpty(p_OrganizationName)) {
				cloudPlatformConfiguration.OrganizationId = p_OrganizationName;
			}
			cloudPlatformConfiguration.SetUnencryptedApiKey(p_AccessToken);
			return cloudPlatformConfiguration;
		}

		private string GetCloudPlatforEndpointUri() {
			// The organization configurator is read again on each call, so a changed endpoint
			// takes effect without a restart. An empty value falls back to the settings endpoint.
			var cloudPlatformEndpointUri = m_OrganizationConfigurator.Value.Read().PlatformEndpointUrl;
			if (string.IsNullOrEmpty(cloudPlatformEndpointUri)) {
				return m_AldevelSettings.CloudPlatformEndpointUri;
			}
			return cloudPlatformEndpointUri;
		}

		private OrganizationInfoBaseModel ConvertToOrganizationBaseModel(OrganizationInfo p_OrganizationInfo, string p_Region) {
			return new OrganizationInfoBaseModel {
				OrganizationId = p_OrganizationInfo.Id,
				OrganizationDisplayName = p_OrganizationInfo.DisplayName,
				License = ConvertToLicenseBaseModel(p_OrganizationInfo.License),
				Region = p_Region
			};
		}

		private LicenseBaseModel ConvertToLicenseBaseModel(LicenseInfo p_LicenseInfo) {
			// A null license gives a null model. FetchOrganizationsFromPlatform then drops that
			// organization.
			if (p_LicenseInfo == null) {
				return null;
			}

			return new LicenseBaseModel {
				EditionName = p_LicenseInfo.EditionName,
				IsCloud = p_LicenseInfo.IsCloud,
				LicenseType = p_LicenseInfo.Type,
				ProductName = p_LicenseInfo.ProductName,
				ContentLimits = ConvertToContentLimitsBaseModel(p_LicenseInfo.Properties.ContentLimits)
			};
		}

		private ContentLimitsBaseModel ConvertToContentLimitsBaseModel(LicenseContentLimits p_LicenseContentLimits) {
			// Missing content limits give a null ContentLimits on the license model instead of an
			// error.
			if (p_LicenseContentLimits == null) {
				return null;
			}

			return new ContentLimitsBaseModel {
				NumberOfSecurityProviders = p_LicenseContentLimits.NumberOfSecurityProvidersLimit
			};
		}

		private RegionConfigBaseModel ConvertToRegionConfigModel(RegionConfig p_RegionConfig) {
			return new RegionConfigBaseModel {
				AnalyticsEndpoint = p_RegionConfig.AnalyticsEndpoint,
				ApiEndpoint = p_RegionConfig.ApiEndpoint,
				HostedSearchPagesEndpoint = p_RegionConfig.HostedSearchPagesEndpoint,
				MainEndpoint = p_RegionConfig.MainEndpoint,
				Region = p_RegionConfig.Region,
				RegionEndpoint = p_RegionConfig.RegionEndpoint,
				RegionName = p_RegionConfig.RegionName,
				RegionType = p_RegionConfig.RegionType
			};
		}

		private TimeSpan GetFetchOrganizationsCacheExpiration() {
			return m_ServiceConfigurationFileHandler.ReadConfigurationFile().FetchOrganizationsCacheExpiration;
		}

		private TimeSpan GetFetchRegionsCacheExpiration() {
			return m_ServiceConfigurationFileHandler.ReadConfigurationFile().FetchRegionsCacheExpiration;
		}

		private IOrganizationConfigurator GetOrganizationConfigurator() {
			return m_ConfiguratorFactory.CreateOrganization();
		}

		private bool IsExistingCloudPlatformUri(string p_PlatformEndpoint, string p_AccessToken) {
			// A null, blank or relative endpoint returns false without calling the platform.
			if (!string.IsNullOrWhiteSpace(p_PlatformEndpoint)) {
				var existingRegions = GetRegions(p_AccessToken);
				Uri endpointUri;
				if (Uri.TryCreate(p_PlatformEndpoint, UriKind.Absolute, out endpointUri)) {
					// Only the host is compared, ignoring case. For an endpoint whose host is
					// platform.example, a region matches when its MainEndpoint equals
					// platform.example.
					return existingRegions.Any(r => r.MainEndpoint.EqualsIgnoreCase(endpointUri.Host));
				}
			}
			return false;
		}

		private static void RemoveProvisionedOrganization(string p_OrganizationId){
			byte outValue;
			// Removing an id that is not present is harmless, so this may run after any failure.
			s_ProvisionedOrganizations.TryRemove(p_OrganizationId, out outValue);
		}

		private bool IsAldevelActivated() {
			try {
				// Any exception while looking up indexes is treated as not activated.
				return m_AldevelIndexFetcher.GetAldevelSearchIndexes().Any();
			} catch {
				return false;
			}
		}

		private static bool ShouldStartOrganizationProvisioning(string p_OrganizationId) {
			// TryAdd is atomic, so among concurrent callers with the same id only one gets true.
			return s_ProvisionedOrganizations.TryAdd(p_OrganizationId, 1);
		}

		/// <summary>
		/// Clears the marks for every instance, because the dictionary is static.
		/// </summary>
		internal static void ClearOrganizationProvisioningDictionary() {
			s_ProvisionedOrganizations.Clear();
		}

		/// <summary>
		/// Combined with the access token to form per-token cache keys.
		/// </summary>
		private const string FETCH_ORGANIZATIONS_CACHE_KEY          = "FetchOrganizationsCacheKey";
		private const string FETCH_REGIONS_CACHE_KEY                = "FetchRegionsCacheKey";
		private const string INVALID_ACCESS_TOKEN_ERROR_MESSAGE     = "Invalid access token. Please use a valid access token.";
		private const string PRIMARY_REGION_TYPE                    = "PRIMARY";
		private static readonly ILogger s_Logger                    = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
		private readonly IMemoryCache m_ServiceCache;
		private readonly IAldevelSettings m_AldevelSettings;
		private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
		private readonly IConfigurationFileHandler<ConfigServiceConfigurationValues> m_ServiceConfigurationFileHandler;
		private readonly IConfiguratorFactory m_ConfiguratorFactory;
		private readonly IAldevelIndexConfigurationFactory m_AldevelIndexConfigurationFactory;
		private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
		private readonly Lazy<IOrganizationConfigurator> m_OrganizationConfigurator;
		private readonly Lazy<TimeSpan> m_FetchOrganizationsCacheExpiration;
		private readonly Lazy<TimeSpan> m_RegionsCacheExpiration;
		/// <summary>
		/// Used as a concurrent set of organization ids. The byte value is never read.
		/// </summary>
		private static ConcurrentDictionary<string, byte> s_ProvisionedOrganizations = new ConcurrentDictionary<string, byte>();
	}
}
