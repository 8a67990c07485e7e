/*
 * Declares a cache over cloud platform fields and security providers that caches only between
 * BeginCachedPeriod and EndCachedPeriod calls, with explicit invalidation and per-provider
 * refresh.
 */
using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;

namespace Aldevel.CloudPlatformClient.Cache
{
  public interface IResourceCache
  {
    void BeginCachedPeriod();
    void ClearCachedPeriods();
    void EndCachedPeriod();

    IEnumerable<CloudFieldConfig> GetFields();
    void InvalidateFields();

    T GetSecurityProvider<T>(string p_SecurityProviderName) where T : SecurityProviderConfig;
    IEnumerable<SecurityProviderConfig> GetSecurityProviders();
    void RefreshSecurityProviderIfRequired<T>(string p_SecurityProviderName) where T : SecurityProviderConfig;
  }
}
