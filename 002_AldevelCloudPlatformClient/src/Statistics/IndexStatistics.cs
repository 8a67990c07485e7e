using System;
using System.Linq;
using System.Reflection;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing.Logging;

namespace Aldevel.CloudPlatformClient.Statistics
{
    /// <summary>
    /// Aldevel.CloudPlatformClient.Statistics.IndexStatistics provides a way to retrieve statistics from the cloud platform.
    /// </summary>
    public class IndexStatistics : IIndexStatistics
    {
        #region Members

        /// <summary>
        /// The cloud platform client.
        /// </summary>
        private readonly ICloudPlatformClient m_CloudPlatformClient;

        /// <summary>
        /// The statistics cache expiry.
        /// </summary>
        private readonly TimeSpan m_StatisticsCacheExpiry;

        /// <summary>
        /// The cloud source configuration.
        /// </summary>
        private CloudSourceConfig m_CloudSourceConfig;

        /// <summary>
        /// The name of the source the cached configuration belongs to.
        /// </summary>
        private string m_CloudSourceName;

        /// <summary>
        /// The statistics last update.
        /// </summary>
        private DateTime m_StatisticsLastUpdate;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexStatistics"/> class using a default for the statistics cache expiry.
        /// </summary>
        /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        public IndexStatistics(ICloudPlatformClient p_CloudPlatformClient)
            : this(p_CloudPlatformClient, AldevelSettingDefaultValues.IndexStatisticsCacheExpiry)
        {
            // The chained constructor has already validated and assigned the client, so this
            // repeats the same work.
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            m_CloudPlatformClient = p_CloudPlatformClient;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexStatistics"/> class.
        /// </summary>
        /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
        /// <param name="p_StatisticsCacheExpiry">The statistics cache expiry.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="p_StatisticsCacheExpiry"/> is smaller than zero.</exception>
        public IndexStatistics(ICloudPlatformClient p_CloudPlatformClient, TimeSpan p_StatisticsCacheExpiry)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            // A zero expiry makes every call go back to the platform, because the elapsed time is
            // always greater than or equal to zero.
            Precondition.IsTrue(p_StatisticsCacheExpiry >= TimeSpan.Zero, "\"p_StatisticsCacheExpiry\" must be greater or equal to zero.");

            m_CloudPlatformClient = p_CloudPlatformClient;
            m_StatisticsCacheExpiry = p_StatisticsCacheExpiry;
        }
        #endregion

        #region Index Statistics Members
        /// <summary>
        /// Clears all cached statistics.
        /// </summary>
        public void Clear()
        {
            // Setting the last update to MinValue makes the next call refetch even when the expiry
            // is very large.
            m_CloudSourceConfig = null;
            m_StatisticsLastUpdate = DateTime.MinValue;
        }

        /// <summary>
        /// Retrieve the cloud source configuration for the index. CloudSourceConfig contains, among other things:
        /// 1) general information about the index (example: number of entries)
        /// 2) security providers
        /// 3) the name of the source
        /// 4) field mappings
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <returns>CloudSourceConfig.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        public CloudSourceConfig GetSourceConfig(string p_SourceName)
        {
            s_Logger.TraceEntering("GetSourceConfig");
            
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            // The cache holds a single config and records which source it came from. A call for
            // a different source fetches that source's config.
            if (m_CloudSourceConfig == null || !string.Equals(m_CloudSourceName, p_SourceName) || SourceStatisticsAreExpired())
            {
                // A null result is cached too, but the null check here makes the next call fetch
                // again.
                m_CloudSourceConfig = m_CloudPlatformClient.GetSource(p_SourceName);
                m_CloudSourceName = p_SourceName;
                m_StatisticsLastUpdate = DateTime.UtcNow;
            }

            s_Logger.TraceExiting("GetSourceConfig");
            return m_CloudSourceConfig;
        }

        /// <summary>
        /// Determines if we should get new source statistics.
        /// </summary>
        /// <returns>If source statistics are expired</returns>
        private bool SourceStatisticsAreExpired()
        {
            // The comparison uses >=, so an expiry of 00:05:00 means a config fetched at 12:00:00
            // UTC is refetched on the first call at or after 12:05:00.
            return (DateTime.UtcNow - m_StatisticsLastUpdate) >= m_StatisticsCacheExpiry;
        }

        /// <summary>
        /// Retrieves source statistics.
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <returns>SourceStatistics.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        public SourceStatistics GetSourceStatistics(string p_SourceName)
        {
            s_Logger.TraceEntering("GetSourceStatistics");

            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            CloudSourceConfig cloudSourceConfig = GetSourceConfig(p_SourceName);

            // The collection count is fixed at 1 here. A null config yields zero documents instead
            // of an exception.
            SourceStatistics sourceStatistics = new SourceStatistics
            {
                NumberOfCollections = 1,
                NumberOfDocuments = cloudSourceConfig != null ? cloudSourceConfig.Information.NumberOfDocuments : 0,
                SourceName = p_SourceName
            };

            s_Logger.TraceExiting("GetSourceStatistics");
            return sourceStatistics;
        }

        /// <summary>
        /// Retrieves the number of indexable fields of an index.
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <returns>Returns the number of indexed fields for the specified index.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        public int GetNumberOfFields(string p_SourceName)
        {
            s_Logger.TraceEntering("GetNumberOfFields");

            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            CloudSourceConfig cloudSourceConfig = GetSourceConfig(p_SourceName);

            s_Logger.TraceExiting("GetNumberOfFields");

            // A missing config reports zero fields, and the same holds for documents below.
            if (cloudSourceConfig == null)
            {
                return 0;
            }
            return cloudSourceConfig.Mappings.Count();
        }

        /// <summary>
        /// Retrieves the number of indexed documents of an index.
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <returns>Returns the number of indexed documents for the specified index.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        public int GetNumberOfDocuments(string p_SourceName)
        {
            s_Logger.TraceEntering("GetNumberOfDocuments");

            Precondition.NotEmpty(p_SourceName, () => p_SourceName);

            CloudSourceConfig cloudSourceConfig = GetSourceConfig(p_SourceName);

            s_Logger.TraceExiting("GetNumberOfDocuments");

            if (cloudSourceConfig == null)
            {
                return 0;
            }
            return cloudSourceConfig.Information.NumberOfDocuments;
        }

        /// <summary>
        /// Retrieves the number of documents that are marked to be deleted for an index.
        /// </summary>
        /// <param name="p_SourceName">Name of the source.</param>
        /// <returns>Returns the number of documents marked for deletion for the specified index source.  Cloud: Always zero.</returns>
        public int GetNumberOfDocumentsToDelete(string p_SourceName)
        {
            // This method always returns zero and does not read p_SourceName.
            s_Logger.Debug("There are no calls on the cloud platform to retrieve this information. Will return zero.");
            return 0;
        }
        #endregion

        #region Members

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
