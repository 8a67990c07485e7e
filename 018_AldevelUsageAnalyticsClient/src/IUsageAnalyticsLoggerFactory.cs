/*
 * Contract for building analytics loggers from a platform configuration, optionally with a REST
 * endpoint configuration whose analytics URI replaces the platform URI.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.UsageAnalyticsClient
{
    public interface IUsageAnalyticsLoggerFactory
    {
        IUsageAnalyticsLogger Create(CloudPlatformConfiguration p_CloudPlatformConfiguration);

        IUsageAnalyticsLogger Create(CloudPlatformConfiguration p_CloudPlatformConfiguration, RestEndpointConfiguration p_RestEndpointConfiguration);
    }
}
