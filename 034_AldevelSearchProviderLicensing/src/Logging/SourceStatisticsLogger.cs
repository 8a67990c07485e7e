/*
 * Fills a SourceStatistics with details of the Sitecore instance and the cloud and REST endpoint
 * configuration. It then sends the statistics as a custom "SourceStatistics" analytics event
 * through the usage analytics logger, passing the caller's request callback through unchanged.
 * Constructor dependencies are checked for null, and the shorter constructor supplies the default
 * implementations.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.UsageAnalyticsClient;

namespace Aldevel.SearchProvider.Licensing.Logging
{
    /// <summary>
    /// Provides the ability to log source statistics.
    /// </summary>
    public class SourceStatisticsLogger : ISourceStatisticsLogger
    {
        private const string EVENT_TYPE = "SourceStatistics";
        private const string LANGUAGE = "en";
        private readonly IUsageAnalyticsLogger m_UsageAnalyticsLogger;
        private readonly IAbout m_About;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly IAldevelForSitecoreVersionResolver m_AldevelForSitecoreVersionResolver;

        internal SourceStatisticsLogger(IUsageAnalyticsLogger p_UsageAnalyticsLogger)
            : this(p_UsageAnalyticsLogger, new AboutWrapper(), UrlUtilitiesProvider.GetInstance(), new SitecoreFactoryWrapper(), new AldevelForSitecoreVersionResolver())
        {
        }

        internal SourceStatisticsLogger(IUsageAnalyticsLogger p_UsageAnalyticsLogger, IAbout p_About, IUrlUtilities p_UrlUtilities, ISitecoreFactory p_SitecoreFactory, IAldevelForSitecoreVersionResolver p_AldevelForSitecoreVersionResolver)
        {
            Precondition.NotNull(p_UsageAnalyticsLogger, () => p_UsageAnalyticsLogger);
            Precondition.NotNull(p_About, () => p_About);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_AldevelForSitecoreVersionResolver, () => p_AldevelForSitecoreVersionResolver);

            m_UsageAnalyticsLogger = p_UsageAnalyticsLogger;
            m_About = p_About;
            m_UrlUtilities = p_UrlUtilities;
            m_SitecoreFactory = p_SitecoreFactory;
            m_AldevelForSitecoreVersionResolver = p_AldevelForSitecoreVersionResolver;
        }

        /// <summary>
        /// Logs the source statistics.
        /// </summary>
        /// <param name="p_SourceStatistics">The <see cref="SourceStatistics" />.</param>
        /// <param name="p_RequestCallback">The <see cref="RequestCallbackDelegate" />.</param>
        public void LogSourceStatistics(SourceStatistics p_SourceStatistics, RequestCallbackDelegate p_RequestCallback)
        {
            // Must run before the event is built, because the event reads Environment and
            // OrganizationId, and this call sets both.
            AddSitecoreInstanceStatistics(p_SourceStatistics);

            // The whole statistics object becomes the event's custom data. Every field set on it,
            // including any the caller added, is sent along.
            AnalyticsEvent analyticsEvent = new AnalyticsEvent
            {
                CustomData = p_SourceStatistics,
                EventType = EVENT_TYPE,
                EventValue = p_SourceStatistics.SourceName,
                OriginLevel1 = p_SourceStatistics.Environment,
                OriginLevel2 = p_SourceStatistics.OrganizationId,
                Language = LANGUAGE
            };
            m_UsageAnalyticsLogger.LogCustomEvent(analyticsEvent, p_RequestCallback);
        }

        private void AddSitecoreInstanceStatistics(SourceStatistics p_SourceStatistics)
        {
            // `as` yields null when the factory returns no object or one of another type. The `?.`
            // accesses below then set those fields to null.
            CloudPlatformConfiguration cloudPlatformConfiguration =
                m_SitecoreFactory.CreateObject("aldevel/cloudPlatformConfiguration") as CloudPlatformConfiguration;

            RestEndpointConfiguration restEndpointConfiguration =
                m_SitecoreFactory.CreateObject("aldevel/restEndpointConfiguration") as RestEndpointConfiguration;


            p_SourceStatistics.AldevelForSitecoreVersion = m_AldevelForSitecoreVersionResolver.AldevelForSitecoreVersion.ToString();
            p_SourceStatistics.OrganizationId = cloudPlatformConfiguration?.OrganizationId;
            // The environment is given the same value as the cloud platform URI.
            p_SourceStatistics.Environment = cloudPlatformConfiguration?.CloudPlatformUri;
            p_SourceStatistics.CloudPlatformUri = cloudPlatformConfiguration?.CloudPlatformUri;
            p_SourceStatistics.CloudGeneralPlatformUri = cloudPlatformConfiguration?.CloudGeneralPlatformUri;
            p_SourceStatistics.SearchApiUri = restEndpointConfiguration?.SearchApiUri;
            p_SourceStatistics.AnalyticsUri = restEndpointConfiguration?.AnalyticsUri;
            p_SourceStatistics.SitecoreInstanceName = m_UrlUtilities.GetInstanceName();
            p_SourceStatistics.SitecoreServerUrl = m_UrlUtilities.GetServerUrl();
            // Passes true to the version lookup on the About wrapper.
            p_SourceStatistics.SitecoreVersion = m_About.GetVersionNumber(true);
        }
    }
}
