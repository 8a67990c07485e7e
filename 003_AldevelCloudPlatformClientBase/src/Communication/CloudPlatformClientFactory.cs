/*
 * Builds a CloudPlatformClient from a configuration, rejecting a null configuration through
 * Precondition before construction; each call returns a new client instance.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClientBase.Communication
{
  /// <inheritdoc />
  public class CloudPlatformClientFactory : ICloudPlatformClientFactory
  {
    /// <inheritdoc />
    public ICloudPlatformClient GetCloudPlatformClient(CloudPlatformConfiguration p_Configuration)
    {
      Precondition.NotNull(p_Configuration, () => p_Configuration);

      return new CloudPlatformClient(p_Configuration);
    }
  }
}
