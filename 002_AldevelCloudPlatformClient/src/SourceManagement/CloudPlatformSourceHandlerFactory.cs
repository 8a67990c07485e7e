/*
 * Creates a CloudPlatformSourceHandler bound to the given platform client, rejecting a null client
 * before construction.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.SourceManagement
{
  public class CloudPlatformSourceHandlerFactory : ICloudPlatformSourceHandlerFactory
  {
    #region Public Methods

    /// <inheritdoc/>
    public ICloudPlatformSourceHandler CreateSourceHandler(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

      return new CloudPlatformSourceHandler(p_CloudPlatformClient);
    }

    #endregion Public Methods
  }
}
