/*
 * Sends source statistics home at most once a day, through a source statistics logger, after
 * adding license fields to them. ReportSourceStatistics calls ReportStatistics, which skips the
 * send while a ping is in flight, when ping home is disabled in settings, or when the last ping
 * date is less than a day old. The in-flight flag is set before sending and cleared in the request
 * callback. The last ping date is stored in the index database properties and is only advanced
 * when the request succeeds. Errors are logged at debug level and never reach the caller.
 */
using System;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.SearchProvider.Licensing.Logging
{
    internal class PingHomeManager : IPingHomeManager
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;
        private readonly ILicenseManager m_LicenseManager;
        private readonly ISourceStatisticsLogger m_SourceStatisticsLogger;
        private readonly IAldevelSettings m_AldevelSettings;

        /// <summary>
        /// True from the start of a send until its request callback runs. While it is true, every
        /// call returns without sending.
        /// </summary>
        private bool m_IsPingingHome;
        private readonly object m_Lock = new object();

        public PingHomeManager(IIndexDatabaseProperties p_IndexDatabaseProperties, ILicenseManager p_LicenseManager, ISourceStatisticsLogger p_SourceStatisticsLogger, IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_SourceStatisticsLogger, () => p_SourceStatisticsLogger);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_IndexDatabaseProperties = p_IndexDatabaseProperties;
            m_LicenseManager = p_LicenseManager;
            m_SourceStatisticsLogger = p_SourceStatisticsLogger;
            m_AldevelSettings = p_AldevelSettings;
        }

        public void ReportSourceStatistics(SourceStatistics p_SourceStatistics)
        {
            s_Logger.TraceEntering("ReportSourceStatistics");
            try
            {
                // The last successful ping date is stored under this property name.
                ReportStatistics(p_SourceStatistics, "lastReportedSearchProviderStatistics");
            }
            catch (Exception exception)
            {
                s_Logger.Debug("An error occurred during Ping Home.", exception);
            }
            s_Logger.TraceExiting("ReportSourceStatistics");
        }

        private void ReportStatistics(SourceStatistics p_IndexStatistics, string p_IndexDatabaseProperty)
        {
            // Unlocked early exit. The check is repeated under the lock because another caller may
            // set the flag between here and taking the lock.
            if (m_IsPingingHome)
            {
                return;
            }

            lock (m_Lock)
            {
                if (m_IsPingingHome)
                {
                    return;
                }
                if (!ShouldReportStatistics(p_IndexDatabaseProperty))
                {
                    return;
                }

                PingHome(p_IndexStatistics, p_IndexDatabaseProperty);
            }
        }

        private bool ShouldReportStatistics(string p_IndexDatabaseProperty)
        {
            DateTime lastPingDate = GetLastPingDate(p_IndexDatabaseProperty);
            // The comparison is strict. A last ping 25 hours ago gives 25h > 24h, so the send goes
            // ahead; a ping exactly 24 hours ago does not.
            return m_AldevelSettings.PingHomeEnabled && (DateTime.UtcNow - lastPingDate) > TimeSpan.FromDays(1);
        }

        private void PingHome(SourceStatistics p_SourceStatistics, string p_IndexDatabaseProperty)
        {
            s_Logger.TraceEntering("PingHome");
            // Set before the send so that callers arriving before the callback skip.
            m_IsPingingHome = true;
            AddLicenseFields(p_SourceStatistics);
            m_SourceStatisticsLogger.LogSourceStatistics(
                p_SourceStatistics,
                (RequestCallbackDelegateArguments args) =>
                 {
                     if (args.IsSuccess)
                     {
                         // The date only moves on success, so a failed ping is tried again on the
                         // next call.
                         UpdatePingDate(p_IndexDatabaseProperty);
                     }
                     // Cleared on both success and failure.
                     m_IsPingingHome = false;
                 }
            );
            s_Logger.TraceExiting("PingHome");
        }

        private void AddLicenseFields(SourceStatistics p_SourceStatistics)
        {
            License license = m_LicenseManager.GetLicenseInformation();

            p_SourceStatistics.AldevelLicenseExpirationDate = license.LicenseExpirationDate;
            p_SourceStatistics.OwnerEmail = license.OwnerEmail;
            p_SourceStatistics.LicenseType = license.LicenseTypeRaw;
        }

        private DateTime GetLastPingDate(string p_IndexDatabaseProperty)
        {
            return m_IndexDatabaseProperties.GetDateValue(p_IndexDatabaseProperty);
        }

        private void UpdatePingDate(string p_IndexDatabasePropertyToUpdate)
        {
            s_Logger.TraceEntering("UpdatePingDate");
            // This text is used only in the log message. It reads the clock separately from the
            // stored value, so the two can differ slightly.
            var nowString = DateTime.UtcNow.ToString(DateTimeFormatInfo.InvariantInfo);
            m_IndexDatabaseProperties.SetDateValue(p_IndexDatabasePropertyToUpdate, DateTime.UtcNow);
            s_Logger.Debug(@"Updated property ""{0}"" with value ""{1}"".", p_IndexDatabasePropertyToUpdate, nowString);
            s_Logger.TraceExiting("UpdatePingDate");
        }
    }
}
