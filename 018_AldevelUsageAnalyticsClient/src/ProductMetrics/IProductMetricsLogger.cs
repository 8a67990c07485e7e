/*
 * Contract for reporting package installation and configuration events, each built from its own
 * typed metadata object.
 */
using Aldevel.UsageAnalyticsClient.ProductMetrics.Events;

namespace Aldevel.UsageAnalyticsClient.ProductMetrics
{
    interface IProductMetricsLogger
    {
        void LogProductInstalledEvent(PackageInstalledEventMetadata p_EventMetadata);
        void LogProductConfiguredEvent(PackageConfiguredEventMetadata p_PackageConfiguredEventMetadata);
    }
}
