/*
 * Supplies an ICounter built from a usage analytics logger and a cloud platform configuration
 * loader, possibly one made on an earlier call.
 */
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.UsageAnalyticsClient;

namespace Aldevel.Search.Api.Proxy.Logger
{
    public interface IQueryCountLoggerFactory
    {
        ICounter CreateOrReuse(IUsageAnalyticsLogger p_UsageAnalyticsLogger,
            ICloudPlatformConfigurationLoader p_CloudPlatformConfigurationLoader);
    }
}
