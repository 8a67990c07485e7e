/*
 * Builds the link to the cloud platform's admin page for an organization. When the configuration
 * is missing or incomplete, it falls back to a fixed default address.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.Applications.Utils
{
  public class CloudPlatformUrlResolver
  {
    #region Methods

    public string GetAdminUiUrl(CloudPlatformConfiguration p_CloudPlatformConfiguration)
    {
      var url = "https://platform.cloud.aldevel.com";

      if (IsCloudPlatformConfigurationValid(p_CloudPlatformConfiguration))
      {
        url = GetAdministrationConsoleLicensePanelUrl(p_CloudPlatformConfiguration);
      }

      return url;
    }

    private string GetAdministrationConsoleLicensePanelUrl(CloudPlatformConfiguration p_CloudPlatformConfiguration)
    {
      // Appends the organization as a fragment with no separator added. For example, platform URI
      // U with organization "org1" gives "U#org1".
      return p_CloudPlatformConfiguration.CloudPlatformUri + string.Format("#{0}", p_CloudPlatformConfiguration.OrganizationId);
    }

    private bool IsCloudPlatformConfigurationValid(CloudPlatformConfiguration p_CloudPlatformConfiguration)
    {
      // A null configuration, an empty organization or an empty URI each make the configuration
      // invalid.
      return p_CloudPlatformConfiguration != null
             && !string.IsNullOrEmpty(p_CloudPlatformConfiguration.OrganizationId)
             && !string.IsNullOrEmpty(p_CloudPlatformConfiguration.CloudPlatformUri);
    }

    #endregion
  }
}
