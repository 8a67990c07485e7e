/*
 * Hands out one ResourceCache per communication hash code of a client. The caches live in a static
 * dictionary shared by all factory instances, so clients with equal hash codes share one cache,
 * built around whichever client asked first.
 */
using System.Collections.Concurrent;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.Cache
{
  public class ResourceCacheFactory : IResourceCacheFactory
  {
    private static readonly ConcurrentDictionary<int, IResourceCache> m_ResourceCaches = new ConcurrentDictionary<int, IResourceCache>();

    public IResourceCache GetResourceCache(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

      var iCommunicationHashCode = p_CloudPlatformClient.GetCommunicationHashCode();
      return m_ResourceCaches.GetOrAdd(iCommunicationHashCode, p_HashCode => new ResourceCache(p_CloudPlatformClient));
    }
  }
}
