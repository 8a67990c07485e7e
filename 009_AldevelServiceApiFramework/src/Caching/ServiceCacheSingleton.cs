/*
 * Holds one process-wide memory cache named ServiceCache: it is built the first time ServiceCache
 * is read, and each later read returns that same instance from the static field.
 */
using Aldevel.Framework.Caching;

namespace Aldevel.Service.Api.Framework.Caching
{
  internal static class ServiceCacheSingleton
  {
    private const string SERVICE_CACHE_NAME = "ServiceCache";
    private static Aldevel.Framework.Caching.IMemoryCache s_ServiceCache;

    public static IMemoryCache ServiceCache
    {
      get
      {
        IMemoryCache memoryCache;
        if ((memoryCache = ServiceCacheSingleton.s_ServiceCache) == null)
          memoryCache = ServiceCacheSingleton.s_ServiceCache = new MemoryCache(SERVICE_CACHE_NAME);
        return memoryCache;
      }
    }
  }
}
