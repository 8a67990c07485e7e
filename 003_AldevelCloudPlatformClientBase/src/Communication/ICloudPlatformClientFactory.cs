/*
 * Contract for getting a cloud platform client built from a given platform configuration.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.CloudPlatformClientBase.Communication
{
    public interface ICloudPlatformClientFactory
    {
        ICloudPlatformClient GetCloudPlatformClient(CloudPlatformConfiguration p_CloudPlatformConfiguration);
    }
}
