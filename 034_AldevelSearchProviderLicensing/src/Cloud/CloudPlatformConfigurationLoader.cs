/*
 * Loads the cloud platform configuration by asking the Sitecore factory for the
 * "aldevel/cloudPlatformConfiguration" object, wrapped in trace logging. Any exception from the
 * lookup or the cast is logged at info level and becomes a null result, so callers must handle
 * null.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    public class CloudPlatformConfigurationLoader : ICloudPlatformConfigurationLoader
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISitecoreFactory m_SitecoreFactory;

        /// <summary>
        /// Uses the wrapper around the real Sitecore factory; the other constructor accepts any
        /// factory.
        /// </summary>
        public CloudPlatformConfigurationLoader() : this(new SitecoreFactoryWrapper())
        {
        }

        public CloudPlatformConfigurationLoader(ISitecoreFactory p_SitecoreFactory)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            m_SitecoreFactory = p_SitecoreFactory;
        }

        public CloudPlatformConfiguration GetCloudPlatformConfiguration()
        {
            s_Logger.TraceEntering("GetCloudPlatformConfiguration");
            CloudPlatformConfiguration cloudPlatformConfiguration = TryLoadFromConfiguration();
            s_Logger.TraceExiting("GetCloudPlatformConfiguration");
            return cloudPlatformConfiguration;
        }

        private CloudPlatformConfiguration TryLoadFromConfiguration()
        {
            CloudPlatformConfiguration cloudPlatformConfiguration = null;
            try
            {
                // The cast throws if the node builds an object of another type, and that is
                // handled below the same way as a missing node.
                cloudPlatformConfiguration =
                    (CloudPlatformConfiguration)m_SitecoreFactory.CreateObject("aldevel/cloudPlatformConfiguration");
            }
            catch (Exception exception)
            {
                s_Logger.Info(@"An error occurred while trying to load the Cloud platform configuration. Please ensure the configuration node is properly defined.", exception);
            }
            // Stays null whenever the try block failed.
            return cloudPlatformConfiguration;
        }
    }
}
