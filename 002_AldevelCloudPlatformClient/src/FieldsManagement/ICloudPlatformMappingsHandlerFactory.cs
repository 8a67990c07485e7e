using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Creates a mappings handler bound to the given client. This is internal, like the handler it
  /// creates.
  /// </summary>
  interface ICloudPlatformMappingsHandlerFactory
  {
    /// <summary>
    /// Creates the Mappings Handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <returns></returns>
    ICloudPlatformMappingsHandler CreateMappingsHandler(ICloudPlatformClient p_CloudPlatformClient);
  }
}
