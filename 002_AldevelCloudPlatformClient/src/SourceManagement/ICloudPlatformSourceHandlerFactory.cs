using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.SourceManagement
{
  /// <summary>
  /// Creates a source handler for the given client. Each client should get its own handler.
  /// </summary>
  public interface ICloudPlatformSourceHandlerFactory
  {
    /// <summary>
    /// Creates the source Handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <returns></returns>
    ICloudPlatformSourceHandler CreateSourceHandler(ICloudPlatformClient p_CloudPlatformClient);
  }
}
