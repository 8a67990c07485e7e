/*
 * Turns typed installation and configuration metadata into analytics events and hands each one to
 * the injected usage analytics logger. Both methods follow the same steps: check the metadata,
 * fill in language and the metadata class's type constants, attach the metadata as custom data,
 * then send.
 */
using Aldevel.Framework.CNL;
using Aldevel.UsageAnalyticsClient.ProductMetrics.Events;

namespace Aldevel.UsageAnalyticsClient.ProductMetrics
{
    class ProductMetricsLogger : IProductMetricsLogger
    {
        #region Private Fields

        /// <summary>
        /// Every event built here is tagged with this language.
        /// </summary>
        private const string EVENT_LANGUAGE = "en";
        private readonly IUsageAnalyticsLogger m_UsageAnalyticsLogger;

        #endregion

        #region Constructors

        internal ProductMetricsLogger(IUsageAnalyticsLogger p_UsageAnalyticsLogger)
        {
            // Checked once at construction, so the log methods can use the field without checking
            // it.
            Precondition.NotNull(() => p_UsageAnalyticsLogger);

            m_UsageAnalyticsLogger = p_UsageAnalyticsLogger;
        }

        #endregion

        #region IProductMetricsLogger Implementatin

        public void LogProductInstalledEvent(PackageInstalledEventMetadata p_PackageInstalledEventMetadata)
        {
            Precondition.NotNull(() => p_PackageInstalledEventMetadata);

            // The metadata object itself becomes CustomData, so its stored keys are the fields
            // sent, while the class's type constants fill EventType and EventValue.
            var packageInstalledEvent = new AnalyticsEvent()
            {
                Language = EVENT_LANGUAGE,
                EventType = PackageInstalledEventMetadata.EVENT_TYPE_KEY,
                EventValue = PackageInstalledEventMetadata.EVENT_TYPE_VALUE,
                CustomData = p_PackageInstalledEventMetadata
            };
            // The overload without a callback is used, so no request result comes back to this
            // class or its caller.
            m_UsageAnalyticsLogger.LogCustomEvent(packageInstalledEvent);
        }

        public void LogProductConfiguredEvent(PackageConfiguredEventMetadata p_PackageConfiguredEventMetadata)
        {
            Precondition.NotNull(() => p_PackageConfiguredEventMetadata);

            // Same shape as the installed event; only the type constants and metadata differ.
            var packageConfiguredEvent = new AnalyticsEvent()
            {
                Language = EVENT_LANGUAGE,
                EventType = PackageConfiguredEventMetadata.EVENT_TYPE_KEY,
                EventValue = PackageConfiguredEventMetadata.EVENT_TYPE_VALUE,
                CustomData = p_PackageConfiguredEventMetadata
            };
            m_UsageAnalyticsLogger.LogCustomEvent(packageConfiguredEvent);
        }

        #endregion

    }
}
