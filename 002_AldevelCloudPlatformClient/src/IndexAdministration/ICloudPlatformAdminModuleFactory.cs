using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.IndexAdministration
{
  /// <summary>
  /// Creates an admin module bound to one client. Create a separate module for each client instead
  /// of sharing one.
  /// </summary>
  public interface ICloudPlatformAdminModuleFactory
  {
    /// <summary>
    /// Creates the admin module.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The <see cref="ICloudPlatformClient"/>.</param>
    /// <returns>The <see cref="ICloudPlatformAdminModule"/>.</returns>
    ICloudPlatformAdminModule CreateAdminModule(ICloudPlatformClient p_CloudPlatformClient);
  }
}
