using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Security
{
    /// <summary>
    /// A request to refresh the security cache for a specific identity.
    /// </summary>
    public class RefreshSecurityCacheIdentityRequest
    {
        /// <summary>
        /// The name of the user to refresh.
        /// </summary>
        public string IdentityName { get; set; }

        /// <summary>
        /// The type of the identity between "User" or "Group".
        /// </summary>
        [PossibleValuesSwagger("User" )]
        [PossibleValuesSwagger("Group")]
        public string IdentityType { get; set; }
    }
}
