/*
 * Counts queries and, at most once per timer interval, sends the running total as a custom usage
 * analytics event. Increment adds to Count only when query counting is enabled in settings. Under
 * a static lock, it then starts a send if none is pending and the timer has expired. The send's
 * callback restarts the timer and zeroes Count only on success, and it always clears the pending
 * flag. After a failed send the timer stays expired, so the next Increment tries again with the
 * count it kept.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.UsageAnalyticsClient;

namespace Aldevel.Search.Api.Proxy.Logger
{
    public class QueryCountLogger : ICounter
    {
        private static readonly TimeSpan s_LogInterval = TimeSpan.FromMinutes(30);
        private static readonly object s_Lock = new object();
        /// <summary>
        /// Static, so the expiry check is serialized across every QueryCountLogger instance, not
        /// only this one.
        /// </summary>
        private static readonly object s_LockTimer = new object();

        private const string LANGUAGE = "en";
        private const string EVENT_TYPE = "QueryCount";

        /// <summary>
        /// True from the start of a send until its callback runs; while it is set, no second send
        /// starts.
        /// </summary>
        private bool m_LogActionStarted;
        private readonly ITimer m_Timer;
        private readonly IUsageAnalyticsLogger m_UsageAnalyticsLogger;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly CloudPlatformConfiguration m_ClientCloudPlatformConfiguration;

        /// <summary>
        /// Builds its own 30-minute timer, URL utilities and settings, and loads the cloud
        /// configuration once, at construction.
        /// </summary>
        public QueryCountLogger(IUsageAnalyticsLogger p_UsageAnalyticsLogger,
            ICloudPlatformConfigurationLoader p_CloudPlatformConfigurationLoader)
            : this(new Timer(s_LogInterval), p_UsageAnalyticsLogger, new UrlUtilities(),
                new Framework.AldevelSettings(new SettingsWrapper())
                , p_CloudPlatformConfigurationLoader.GetCloudPlatformConfiguration())
        {
        }

        public QueryCountLogger(ITimer p_Timer, IUsageAnalyticsLogger p_UsageAnalyticsLogger,
            IUrlUtilities p_UrlUtilities,
            IAldevelSettings p_AldevelSettings,
            CloudPlatformConfiguration p_ClientCloudPlatformConfiguration)
        {
            Precondition.NotNull(p_Timer, "p_Timer");
            Precondition.NotNull(p_UsageAnalyticsLogger, "p_UsageAnalyticsLogger");
            Precondition.NotNull(p_UrlUtilities, "p_UrlUtilities");
            Precondition.NotNull(p_AldevelSettings, "p_AldevelSettings");
            Precondition.NotNull(p_ClientCloudPlatformConfiguration, "p_ClientCloudPlatformConfiguration");

            m_Timer = p_Timer;
            m_UsageAnalyticsLogger = p_UsageAnalyticsLogger;
            m_UrlUtilities = p_UrlUtilities;
            m_AldevelSettings = p_AldevelSettings;
            m_ClientCloudPlatformConfiguration = p_ClientCloudPlatformConfiguration;
        }

        public int Count { get; set; }

        public void Increment()
        {
            // When counting is disabled, nothing is counted and no event is ever sent.
            if (m_AldevelSettings.QueryCountEnabled)
            {
                Count++;

                lock (s_LockTimer)
                {
                    // The pending check comes first, so IsExpired is consulted only when no send
                    // is outstanding.
                    if (!m_LogActionStarted && m_Timer.IsExpired())
                        LogCount();
                }
            }
        }

        private void LogCount()
        {
            m_LogActionStarted = true;
            // The callback may run after further increments; on success it sets Count to 0
            // whatever value Count has reached by then.
            m_UsageAnalyticsLogger.LogCustomEvent(GetEventToLog(), delegate(RequestCallbackDelegateArguments args)
            {
                if (args.IsSuccess)
                {
                    m_Timer.Reset();
                    Count = 0;
                }
                m_LogActionStarted = false;
            });
        }

        /// <summary>
        /// Takes Count both as the string event value and as a number in CustomData under the event
        /// type key; the three origin levels carry the cloud URI, the organization id and the
        /// instance name.
        /// </summary>
        private AnalyticsEvent GetEventToLog()
        {
            return new AnalyticsEvent
            {
                Language = LANGUAGE,
                EventType = EVENT_TYPE,
                EventValue = Count.ToString(),
                OriginLevel1 = m_ClientCloudPlatformConfiguration.CloudPlatformUri,
                OriginLevel2 = m_ClientCloudPlatformConfiguration.OrganizationId,
                OriginLevel3 = m_UrlUtilities.GetInstanceName(),
                CustomData = new Dictionary<string, object> { { EVENT_TYPE, Count } }
            };
        }
    }
}
