using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Creates a fields handler. The batch size sets how many fields go into each request and should
  /// be positive. For example, 250 fields with a size of 100 give three requests: 100, 100 and 50.
  /// </summary>
  public interface ICloudPlatformFieldsHandlerFactory
  {
    /// <summary>
    /// Creates the fields Handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <param name="p_FieldsBatchSize">The length of a batch</param>
    /// <returns></returns>
    ICloudPlatformFieldsHandler CreateFieldsHandler(ICloudPlatformClient p_CloudPlatformClient, int p_FieldsBatchSize);
  }
}
