/*
 * Gives process-wide access to one ILicenseManager, built on first use from the loaded cloud
 * platform configuration. It also offers a factory for cloud license retrievers that stands apart
 * from the cached manager.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Licensing.Cloud;

namespace Aldevel.SearchProvider.Licensing
{
  public static class LicenseManagerSingleton
  {
    #region Static Fields

    private static readonly CloudPlatformConfigurationLoader s_CloudPlatformConfigurationLoader = new CloudPlatformConfigurationLoader();
    private static ILicenseManager s_LicenseManager;

    #endregion

    #region Static Properties

    public static ILicenseManager LicenseManager
    {
      get
      {
        // The manager is created on the first read and reused afterwards; the configuration is
        // loaded only at that point.
        return s_LicenseManager ?? (s_LicenseManager = GetLicenseManager());
      }
    }

    #endregion

    #region Static Methods

    public static ILicenseRetriever GetCloudLicenseRetriever(CloudPlatformConfiguration p_CloudPlatformConfiguration)
    {
      Precondition.NotNull( p_CloudPlatformConfiguration, () => () => p_CloudPlatformConfiguration );
      // Builds a new retriever on every call; nothing here is cached or shared with
      // LicenseManager.
      return new CloudLicenseRetriever(p_CloudPlatformConfiguration);
    }

    #endregion

    #region Private Methods

    private static ILicenseManager GetLicenseManager()
    {
      return new LicenseManager(s_CloudPlatformConfigurationLoader.GetCloudPlatformConfiguration());
    }

    #endregion
  }
}
