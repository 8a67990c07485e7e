using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.UsageAnalyticsClient;

namespace Aldevel.SearchProvider.Licensing.Logging
{
    /// <summary>
    /// Generates <see cref="PingHomeManager"/> instances.
    /// </summary>
    public class PingHomeManagerFactory : IPingHomeManagerFactory
    {
        /// <summary>
        /// Provides an instance of a <see cref="PingHomeManager" />.
        /// </summary>
        /// <param name="p_IndexDatabaseProperties">The <see cref="IIndexDatabaseProperties"/> the <see cref="PingHomeManager"/> will use to
        /// store and retrieve its logging date.</param>
        /// <returns>A <see cref="PingHomeManager"/> instance</returns>
        public IPingHomeManager GetPingHomeManager(Framework.Databases.IIndexDatabaseProperties p_IndexDatabaseProperties)
        {
            // Creates a new usage-analytics logger on every call; the organization, key and
            // endpoint below are fixed in code and do not come from site configuration.
            Framework.CNL.Precondition.NotNull(p_IndexDatabaseProperties, "p_IndexDatabaseProperties");

            CloudPlatformConfiguration cloudPlatformConfiguration = new CloudPlatformConfiguration
            {
                OrganizationId = "YOUR_ORGANIZATION_ID"
            };
            
            RestEndpointConfiguration restEndpointConfiguration = new RestEndpointConfiguration()
            {
                AnalyticsUri = "https://pinghome.analytics.example"
            };

            // The key is set after the object initializer because it goes through a method rather
            // than a property.
            cloudPlatformConfiguration.SetUnencryptedApiKey("YOUR_API_KEY");
            var logger = new UsageAnalyticsLogger(cloudPlatformConfiguration, restEndpointConfiguration);

            // The license manager is the shared singleton; the settings are read through a fresh
            // wrapper each time.
            return new PingHomeManager(
                p_IndexDatabaseProperties, 
                LicenseManagerSingleton.LicenseManager, 
                new SourceStatisticsLogger(logger),
                new AldevelSettings(new SettingsWrapper())
            );
        }
    }
}
