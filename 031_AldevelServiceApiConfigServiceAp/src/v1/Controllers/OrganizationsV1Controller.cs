/*
 * Serves the "organizations" route. Its actions create an organization, page through existing
 * organizations, create API keys, start provisioning and list regions. Each action checks its
 * required string fields with ApiPrecondition.NotEmpty and passes the rest to the organizations
 * fetcher. It then maps the fetcher's base models into the v1 response models through the private
 * converters. The fetcher is the only shared state. Every action takes the caller's access token
 * per request, so the controller keeps no credentials between calls.
 */
#region Using Directives

using System.Linq;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.ConfigService.Api.v1.Models;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;
using Aldevel.Service.Api.Framework.Contract;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

#endregion

namespace Aldevel.Service.Api.ConfigService.Api.v1.Controllers
{
    [AldevelRoutePrefix("organizations")]
    public class OrganizationsV1Controller : AldevelVersionedController
    {
        /// <summary>
        /// The one collaborator, set in the constructor and used by every action.
        /// </summary>
        private readonly IOrganizationsServiceFetcher m_OrganizationsServiceFetcher;

        public OrganizationsV1Controller() : this(new OrganizationsServiceFetcher())
        {
        }

        /// <summary>
        /// Lets the caller supply the fetcher; the public constructor creates the default one.
        /// </summary>
        internal OrganizationsV1Controller(IOrganizationsServiceFetcher p_OrganizationsServiceFetcher)
        {
            Precondition.NotNull(p_OrganizationsServiceFetcher, () => () => p_OrganizationsServiceFetcher);

            m_OrganizationsServiceFetcher = p_OrganizationsServiceFetcher;
        }

        [HttpPost]
        [AldevelRoute("")]
        public OrganizationCreatedModel Post(CreateOrganizationModel p_CreateOrganizationModel)
        {
            // Only Name and AccessToken are required. PlatformEndpoint and Template go to the
            // fetcher unchecked.
            ApiPrecondition.NotEmpty(p_CreateOrganizationModel.Name, "You must provide an organization name");
            ApiPrecondition.NotEmpty(p_CreateOrganizationModel.AccessToken, "You must provide an access token");

            OrganizationCreatedBaseModel organization = m_OrganizationsServiceFetcher.CreateOrganization(p_CreateOrganizationModel.Name, p_CreateOrganizationModel.AccessToken, p_CreateOrganizationModel.PlatformEndpoint, p_CreateOrganizationModel.Template);

            // Of the fetcher's result, only the organization ID is copied into the response.
            return ConvertOrganizationCreatedBaseModel(organization);
        }

        [HttpGet]
        [AldevelRoute("")]
        public OrganizationsInfoModel GetOrganizations([FromHeader(Name = "x-AccessToken")]string p_HeaderAccessToken = "",
                                                       [ExcludeFromSwagger, FromUri(Name = "AccessToken")]string p_AccessToken = "",
                                                       [FromUri(Name = "pageNumber")]int? p_PageNumber = null,
                                                       [FromUri(Name = "filter")]string p_Filter = "")
        {
            // A non-empty header token wins over the query value. With header "h" and query "q",
            // "h" is used. With an empty header and query "q", "q" is used. With both empty, the
            // check below rejects the request.
            string accessToken = string.IsNullOrEmpty(p_HeaderAccessToken) ? p_AccessToken : p_HeaderAccessToken;

            ApiPrecondition.NotEmpty(accessToken, "You must provide an access token");

            // The fetcher is called twice. The page number goes only to the list call, while the
            // total-entries call gets just the token and filter, so both see the same filter.
            return new OrganizationsInfoModel
            {
                Organizations = m_OrganizationsServiceFetcher.GetOrganizations(accessToken, p_PageNumber, p_Filter).Select(ConvertToOrganizationInfoModel).ToList(),
                TotalEntries = m_OrganizationsServiceFetcher.GetOrganizationsTotalEntries(accessToken, p_Filter)
            };
        }

        [HttpPost]
        [AldevelRoute("apiKeys")]
        public ApiKeysModel CreateApiKeys(CreateApiKeysModel p_CreateApiKeysModel)
        {
            // Both the access token and the organization ID must be non-empty. NameSuffix and
            // PlatformEndpoint are passed through as given.
            ApiPrecondition.NotEmpty(p_CreateApiKeysModel.AccessToken, "You must provide an access token");
            ApiPrecondition.NotEmpty(p_CreateApiKeysModel.OrganizationId, "You must provide an organization ID");

            // The fetcher returns both keys together, and the converter below maps each one.
            ApiKeysBaseModel apiKeys = m_OrganizationsServiceFetcher.CreateApiKeys(p_CreateApiKeysModel.AccessToken, p_CreateApiKeysModel.OrganizationId, p_CreateApiKeysModel.NameSuffix, p_CreateApiKeysModel.PlatformEndpoint);

            return ConvertToApiKeysModel(apiKeys);
        }

        [HttpPost]
        [AldevelRoute("launchProvisioning")]
        public StartOrganizationProvisioningResponse StartOrganizationProvisioning(StartOrganizationProvisioningRequest p_StartOrganizationProvisioningRequest)
        {
            // Provisioning needs the same two fields as key creation.
            ApiPrecondition.NotEmpty(p_StartOrganizationProvisioningRequest.AccessToken, "You must provide an access token");
            ApiPrecondition.NotEmpty(p_StartOrganizationProvisioningRequest.OrganizationId, "You must provide an organization ID");

            // The fetcher's result is wrapped directly in the response, with no converter in
            // between.
            return new StartOrganizationProvisioningResponse(m_OrganizationsServiceFetcher.StartOrganizationProvisioning(p_StartOrganizationProvisioningRequest.AccessToken, p_StartOrganizationProvisioningRequest.OrganizationId));
        }

        [HttpGet, AldevelRoute("regions")]
        public RegionsConfigResponse GetRegions([FromHeader(Name = "x-AccessToken")]string p_AccessToken = "")
        {
            // Unlike GetOrganizations, this action reads the token only from the x-AccessToken
            // header and has no query-string fallback.
            ApiPrecondition.NotEmpty(p_AccessToken, "You must provide an access token");

            return new RegionsConfigResponse
            {
                Regions = m_OrganizationsServiceFetcher.GetRegions(p_AccessToken).Select(ConvertToRegionConfigModel).ToList()
            };
        }

        private OrganizationCreatedModel ConvertOrganizationCreatedBaseModel(OrganizationCreatedBaseModel p_Model)
        {
            return new OrganizationCreatedModel { OrganizationId = p_Model.OrganizationId };
        }

        /// <summary>
        /// Used as a Select projection. The license goes through its own null-aware converter, so
        /// an organization without a license still maps.
        /// </summary>
        private OrganizationInfoModel ConvertToOrganizationInfoModel(OrganizationInfoBaseModel p_OrganizationBaseModel)
        {
            return new OrganizationInfoModel
            {
                OrganizationDisplayName = p_OrganizationBaseModel.OrganizationDisplayName,
                OrganizationId = p_OrganizationBaseModel.OrganizationId,
                License = ConvertToLicenseModel(p_OrganizationBaseModel.License),
                Region = p_OrganizationBaseModel.Region
            };
        }

        /// <summary>
        /// Copies every region field one for one, with no defaults or changes.
        /// </summary>
        private RegionConfigModel ConvertToRegionConfigModel(RegionConfigBaseModel p_RegionConfigBaseModel)
        {
            return new RegionConfigModel
            {
                AnalyticsEndpoint = p_RegionConfigBaseModel.AnalyticsEndpoint,
                ApiEndpoint = p_RegionConfigBaseModel.ApiEndpoint,
                RegionEndpoint = p_RegionConfigBaseModel.RegionEndpoint,
                HostedSearchPagesEndpoint = p_RegionConfigBaseModel.HostedSearchPagesEndpoint,
                MainEndpoint = p_RegionConfigBaseModel.MainEndpoint,
                Region = p_RegionConfigBaseModel.Region,
                RegionName = p_RegionConfigBaseModel.RegionName,
                RegionType = p_RegionConfigBaseModel.RegionType
            };
        }

        private ApiKeysModel ConvertToApiKeysModel(ApiKeysBaseModel p_ApiKeysBaseModel)
        {
            return new ApiKeysModel
            {
                ConfigurationApiKey = ConvertToApiKeyModel(p_ApiKeysBaseModel.ConfigurationApiKey),
                SearchApiKey = ConvertToApiKeyModel(p_ApiKeysBaseModel.SearchApiKey)
            };
        }

        /// <summary>
        /// Copies the key's fields as they are, including its Value, into the response model.
        /// </summary>
        private ApiKeyModel ConvertToApiKeyModel(ApiKeyBaseModel p_ApiKeyBaseModel)
        {
            return new ApiKeyModel
            {
                Description = p_ApiKeyBaseModel.Description,
                DisplayName = p_ApiKeyBaseModel.DisplayName,
                Id = p_ApiKeyBaseModel.Id,
                Value = p_ApiKeyBaseModel.Value
            };
        }

        /// <summary>
        /// A missing license becomes a null License in the response instead of an empty model.
        /// </summary>
        private LicenseModel ConvertToLicenseModel(LicenseBaseModel p_LicenseBaseModel)
        {
            if (p_LicenseBaseModel == null)
            {
                return null;
            }

            return new LicenseModel
            {
                EditionName = p_LicenseBaseModel.EditionName,
                IsCloud = p_LicenseBaseModel.IsCloud,
                ProductName = p_LicenseBaseModel.ProductName,
                LicenseType = p_LicenseBaseModel.LicenseType,
                ContentLimits = ConvertToContentLimitsModel(p_LicenseBaseModel.ContentLimits)
            };
        }

        /// <summary>
        /// Missing content limits map to null in the same way, and only the security-provider count
        /// is carried over.
        /// </summary>
        private ContentLimitsModel ConvertToContentLimitsModel(ContentLimitsBaseModel p_ContentLimitsBaseModel)
        {
            if(p_ContentLimitsBaseModel == null)
            {
                return null;
            }

            return new ContentLimitsModel
            {
                NumberOfSecurityProviders = p_ContentLimitsBaseModel.NumberOfSecurityProviders
            };
        }
    }
}
