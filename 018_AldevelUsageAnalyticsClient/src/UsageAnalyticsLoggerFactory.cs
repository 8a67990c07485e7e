using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

namespace Aldevel.UsageAnalyticsClient
{
    /// <summary>
    /// The UsageAnalyticsLogger factory class that allows clients to create UsageAnalyticsLogger instances.
    /// </summary>
    public class UsageAnalyticsLoggerFactory : IUsageAnalyticsLoggerFactory
    {
        /// <summary>
        /// Creates a UsageAnalyticsLogger instance with the specified configuration.
        /// </summary>
        /// <param name="p_CloudPlatformConfiguration">
        /// The cloud platform configuration to use.
        /// </param>
        /// <returns>
        /// A configured UsageAnalyticsLogger instance.
        /// </returns>
        public IUsageAnalyticsLogger Create(CloudPlatformConfiguration p_CloudPlatformConfiguration)
        {
            // Checked here as well as in the logger constructor, so a null configuration fails
            // before any serializer or HTTP client factory is created.
            Precondition.NotNull(() => p_CloudPlatformConfiguration);

            return new UsageAnalyticsLogger(p_CloudPlatformConfiguration);
        }

        /// <summary>
        /// Creates a UsageAnalyticsLogger instance that posts to the REST endpoint's analytics service URI.
        /// </summary>
        public IUsageAnalyticsLogger Create(CloudPlatformConfiguration p_CloudPlatformConfiguration, RestEndpointConfiguration p_RestEndpointConfiguration)
        {
            Precondition.NotNull(() => p_RestEndpointConfiguration);

            return new UsageAnalyticsLogger(p_CloudPlatformConfiguration, p_RestEndpointConfiguration);
        }
    }
}
