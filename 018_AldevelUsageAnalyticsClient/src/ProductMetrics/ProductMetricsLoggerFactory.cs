/*
 * Builds a product metrics logger wired to a new UsageAnalyticsLogger configured from
 * ProductMetricsConstants; each call creates a fresh configuration, usage analytics logger and
 * HTTP client.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.UsageAnalyticsClient.ProductMetrics
{
    class ProductMetricsLoggerFactory : IProductMetricsLoggerFactory
    {

        #region Public Method

        public IProductMetricsLogger CreateProductMetricsLogger()
        {
            var productMetricsPlatformConfiguration = new CloudPlatformConfiguration()
            {
                CloudPlatformUri = ProductMetricsConstants.PLATFORM_URL,
                OrganizationId = ProductMetricsConstants.ORGANIZATION_ID
            };
            // Must come before the UsageAnalyticsLogger is built, since its constructor reads the
            // configuration's ApiKey once into the Authorization header.
            productMetricsPlatformConfiguration.SetUnencryptedApiKey(ProductMetricsConstants.API_KEY);

            return new ProductMetricsLogger(new UsageAnalyticsLogger(productMetricsPlatformConfiguration));
        }

        #endregion

    }
}
