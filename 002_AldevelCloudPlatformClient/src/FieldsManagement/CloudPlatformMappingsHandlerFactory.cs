using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// A factory to create instances of ICloudPlatformMappingsHandler.
  /// </summary>
  internal class CloudPlatformMappingsHandlerFactory : ICloudPlatformMappingsHandlerFactory
  {
    #region Implementation of ICloudPlatformMappingsHandlerFactory

    /// <summary>
    /// Creates a new instance of ICloudPlatformMappingsHandler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client to create the cloud platform mappings handler with.</param>
    /// <returns>A cloud platform mappings handler.</returns>
    public ICloudPlatformMappingsHandler CreateMappingsHandler(ICloudPlatformClient p_CloudPlatformClient)
    {
      // Each call returns a new handler bound to the given client; nothing is cached between
      // calls, and the handler constructor rejects a null client.
      return new CloudPlatformMappingsHandler(p_CloudPlatformClient);
    }

    #endregion
  }
}
