/*
 * Contract for obtaining a product metrics logger without supplying configuration.
 */
namespace Aldevel.UsageAnalyticsClient.ProductMetrics
{
    interface IProductMetricsLoggerFactory
    {
        #region Public Method

        IProductMetricsLogger CreateProductMetricsLogger();

        #endregion

    }
}
