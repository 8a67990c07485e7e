/*
 * Builds REST endpoint configuration handlers for the cloud organization values, giving the base
 * factory the example and custom Rest config file names and a config folder path resolver.
 */
using Aldevel.Framework;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Configuration
{
  public class RestEndpointCloudConfigurationFactory : ConfigurationFileHandlerFactory<AldevelCloudOrganizationConfigurationValues>
  {
    public RestEndpointCloudConfigurationFactory() : base(CreateConfigurationFileHandlerDelegate, "Aldevel.SearchProvider.Rest.Custom.config.example", "Aldevel.SearchProvider.Rest.Custom.config", new ConfigFolderPathResolver())
    {
    }

    /// <summary>
    /// Each handler gets its own settings wrapper and Sitecore features resolver.
    /// </summary>
    public static IConfigurationFileHandler<AldevelCloudOrganizationConfigurationValues> CreateConfigurationFileHandlerDelegate(string p_ConfigFilePath)
    {
      return new RestEndpointCloudConfigurationHandler(p_ConfigFilePath, new AldevelSettings(new SettingsWrapper()), new SitecoreFeaturesResolver());
    }
  }
}
