using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.SecurityCacheManagement
{
  /// <summary>
  /// Creates a security cache handler for the given client. Each client should get its own handler.
  /// </summary>
  public interface ISecurityCacheHandlerFactory
  {
    /// <summary>
    /// Creates the security cache Handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <returns></returns>
    ICloudPlatformSecurityCacheHandler CreateSecurityCacheHandler(ICloudPlatformClient p_CloudPlatformClient);
  }
}
