/*
 * Keeps one process-wide factory, reached through Current, that creates a single QueryCountLogger
 * on the first CreateOrReuse call and returns that same counter afterwards. The timer, URL
 * utilities and settings held by the factory go to that logger. The analytics logger and
 * configuration loader passed on later calls are null-checked but otherwise unused.
 */
using System;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.UsageAnalyticsClient;

namespace Aldevel.Search.Api.Proxy.Logger
{
    public class QueryCountLoggerFactory : IQueryCountLoggerFactory
    {
        private static readonly TimeSpan s_DefaultLogInterval = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Lazy builds the factory on the first read of Current, with a 30-minute timer; its
        /// default mode runs the builder once even when several threads call first.
        /// </summary>
        private static readonly Lazy<IQueryCountLoggerFactory> s_Singleton =
            new Lazy<IQueryCountLoggerFactory>(
                () => new QueryCountLoggerFactory(new Timer(s_DefaultLogInterval), UrlUtilitiesProvider.GetInstance(),
                    new Framework.AldevelSettings(new SettingsWrapper())));

        public static IQueryCountLoggerFactory Current
        {
            get { return s_Singleton.Value; }
        }

        private readonly object m_Lock = new object();
        private readonly ITimer m_Timer;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly IAldevelSettings m_AldevelSettings;
        private ICounter m_QueryCountLogger;

        /// <summary>
        /// Internal, so code outside the assembly reaches the factory only through Current.
        /// </summary>
        internal QueryCountLoggerFactory(ITimer p_Timer, IUrlUtilities p_UrlUtilities, IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_Timer, () => p_Timer);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_Timer = p_Timer;
            m_UrlUtilities = p_UrlUtilities;
            m_AldevelSettings = p_AldevelSettings;
        }

        public ICounter CreateOrReuse(IUsageAnalyticsLogger p_UsageAnalyticsLogger,
            ICloudPlatformConfigurationLoader p_CloudPlatformConfigurationLoader)
        {
            Precondition.NotNull(p_UsageAnalyticsLogger, () => p_UsageAnalyticsLogger);
            Precondition.NotNull(p_CloudPlatformConfigurationLoader, () => p_CloudPlatformConfigurationLoader);

            // Double-checked creation: the outer test skips the lock once the counter exists, and
            // the inner test stops two racing callers from both creating one.
            if (m_QueryCountLogger == null)
            {
                lock (m_Lock)
                {
                    if (m_QueryCountLogger == null)
                    {
                        // The cloud configuration is loaded only here, when the counter is first
                        // created.
                        m_QueryCountLogger = new QueryCountLogger(m_Timer,
                            p_UsageAnalyticsLogger, m_UrlUtilities, m_AldevelSettings,
                            p_CloudPlatformConfigurationLoader.GetCloudPlatformConfiguration());
                    }
                }
            }

            return m_QueryCountLogger;
        }
    }
}
