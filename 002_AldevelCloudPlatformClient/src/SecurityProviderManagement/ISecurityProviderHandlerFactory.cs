using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
  /// <summary>
  /// Creates a security provider handler bound to the given client. Create one for each client.
  /// </summary>
  public interface ISecurityProviderHandlerFactory
  {
    /// <summary>
    /// Creates the security provider Handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <returns></returns>
    ICloudPlatformSecurityProviderHandler CreateSecurityProviderHandler(ICloudPlatformClient p_CloudPlatformClient);
  }
}
