/*
 * Declares internal calls for listing and counting organizations, creating organizations and API
 * keys, starting provisioning, listing regions and getting a push upload URL.
 */
using System.Collections.Generic;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers
{
    internal interface IOrganizationsServiceFetcher
    {
        /// <summary>
        /// p_PageNumber is nullable, so callers may pass no page, and p_Filter has the same role as
        /// the filter that GetOrganizationsTotalEntries takes.
        /// </summary>
        IEnumerable<OrganizationInfoBaseModel> GetOrganizations(string p_AccessToken, int? p_PageNumber, string p_Filter);

        int GetOrganizationsTotalEntries(string p_AccessToken, string p_Filter);

        OrganizationCreatedBaseModel CreateOrganization(string p_Name, string p_AccessToken, string p_PlatformEndpoint, string p_Template);

        ApiKeysBaseModel CreateApiKeys(string p_AccessToken, string p_OrganizationId, string p_NameSuffix, string p_PlatformEndpoint);

        bool StartOrganizationProvisioning(string p_AccessToken, string p_OrganizationId);

        IList<RegionConfigBaseModel> GetRegions(string p_AccessToken);

        /// <summary>
        /// This is the only member that takes no access token or other argument.
        /// </summary>
        PushApiUploadUrlModel GetPushApiUploadUrl();
    }
}
