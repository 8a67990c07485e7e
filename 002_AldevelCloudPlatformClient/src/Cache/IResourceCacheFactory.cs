/*
 * Declares a factory that returns the resource cache for a cloud platform client.
 */
using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.Cache
{
  public interface IResourceCacheFactory
  {
    IResourceCache GetResourceCache(ICloudPlatformClient p_CloudPlatformClient);
  }
}
