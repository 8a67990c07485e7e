using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClient.Statistics
{
    /// <summary>
    /// Index statistics factory.
    /// </summary>
    public class IndexStatisticsFactory : IIndexStatisticsFactory
    {
        #region Members

        /// <summary>
        /// The settings.
        /// </summary>
        private readonly IAldevelSettings m_Settings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexStatisticsFactory"/> class.
        /// </summary>
        public IndexStatisticsFactory()
            : this(new AldevelSettings(new SettingsWrapper()))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexStatisticsFactory"/> class.
        /// </summary>
        /// <param name="p_Settings">The settings.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_Settings"/> is null.</exception>
        internal IndexStatisticsFactory(IAldevelSettings p_Settings)
        {
            // The settings are read on each CreateIndexStatistics call, so each new
            // IndexStatistics picks up the current cache expiry.
            Precondition.NotNull(p_Settings, () => p_Settings);

            m_Settings = p_Settings;
        }
        #endregion

        #region IIndexStatisticsFactory Methods

        /// <summary>
        /// Creates the index statistics.
        /// </summary>
        /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
        /// <returns>IIndexStatistics.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        public IIndexStatistics CreateIndexStatistics(ICloudPlatformClient p_CloudPlatformClient)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

            // A new IndexStatistics, with its own empty cache, is created on every call. Instances
            // do not share cached statistics.
            return new IndexStatistics(p_CloudPlatformClient, m_Settings.IndexStatisticsCacheExpiry);
        }
        #endregion
    }
}
