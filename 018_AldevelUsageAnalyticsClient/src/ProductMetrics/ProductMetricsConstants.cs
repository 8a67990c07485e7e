/*
 * Fixed platform address, organization identifier and API key from which
 * ProductMetricsLoggerFactory builds its configuration.
 */
namespace Aldevel.UsageAnalyticsClient.ProductMetrics
{
    public static class ProductMetricsConstants
    {
        public const string PLATFORM_URL = "https://analytics-platform.example";
        public const string ORGANIZATION_ID = "YOUR_ORGANIZATION_ID";
        public const string API_KEY = "YOUR_API_KEY";
    }
}
