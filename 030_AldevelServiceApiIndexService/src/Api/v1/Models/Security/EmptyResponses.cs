namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Security
{
    /// <summary>
    /// A response indicating that the security cache was successfully refreshed for all the synchronized identities.
    /// </summary>
    public class RefreshAllSecurityCacheIdentitiesResponse : DefaultActionResponse
    {
    }

    /// <summary>
    /// A response indicating that all the disabled identities were enabled.
    /// </summary>
    public class ReactivateDisabledIdentitiesResponse : DefaultActionResponse
    {
    }

    /// <summary>
    /// A response indicating that a security identity synchronization was requested.
    /// </summary>
    public class SynchronizeIdentitiesResponse : DefaultActionResponse
    {
    }

    /// <summary>
    /// A response indicating that the security cache was successfully refreshed for the specified security identity.
    /// </summary>
    public class RefreshSecurityCacheIdentityResponse : DefaultActionResponse
    {
    }
}
