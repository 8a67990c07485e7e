/*
 * Refreshes cached security identities, either one by name and type or all of them, and
 * synchronizes or reactivates identities.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes
{
  internal interface ISecurityServicesHandler
  {
    void RefreshSecurityCacheIdentity(string p_IdentityName, string p_IdentityType);
    void RefreshAllSecurityCacheIdentities();
    void SynchronizeIdentities();
    void ReactivateDisabledIdentities();
  }
}
