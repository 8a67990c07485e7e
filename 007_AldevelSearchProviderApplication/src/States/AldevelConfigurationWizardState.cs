/*
 * Typed view over the wizard's StateBag for configuration. Each property reads or writes one key
 * through the base helpers, so no values are held in fields. String properties return null when
 * unset, and the two flags return false. IsCloudInstall is derived: it is true only when
 * InstallationType equals the name of IndexType.Cloud.
 */
using Aldevel.SearchProvider.Applications.Shell.Controls.States;

namespace Aldevel.SearchProvider.Applications.States
{
  public class AldevelConfigurationWizardState : AbstractWizardState, IOrganizationWizardState
  {
    #region Constants

    /// <summary>
    /// The five keys shared with OrganizationWizardState use identical strings, so both classes
    /// read the same entries from the same StateBag.
    /// </summary>
    private const string IS_ON_PREMISE_REMOTE_INSTALL_KEY = "IS_ON_PREMISE_REMOTE_INSTALL_KEY";
    private const string IS_ALDEVEL_ACTIVATED_KEY = "IS_ALDEVEL_ACTIVATED_KEY";
    private const string ACCESS_TOKEN_KEY = "ACCESS_TOKEN_KEY";
    private const string API_KEY_KEY = "API_KEY_KEY";
    private const string SEARCH_API_KEY_KEY = "SEARCH_API_KEY_KEY";
    private const string ORGANIZATION_ID_KEY = "ORGANIZATION_ID_KEY";
    private const string INSTALLATION_TYPE_KEY = "INSTALLATION_TYPE_KEY";

    #endregion

    #region Properties

    public string AccessToken
    {
      get
      {
        return GetProperty<string>(ACCESS_TOKEN_KEY);
      }
      set
      {
        SetProperty(ACCESS_TOKEN_KEY, value);
      }
    }

    public string ApiKey
    {
      get
      {
        return GetProperty<string>(API_KEY_KEY);
      }
      set
      {
        SetProperty(API_KEY_KEY, value);
      }
    }

    public string SearchApiKey
    {
      get
      {
        return GetProperty<string>(SEARCH_API_KEY_KEY);
      }
      set
      {
        SetProperty(SEARCH_API_KEY_KEY, value);
      }
    }

    public string InstallationType
    {
      get
      {
        return GetProperty<string>(INSTALLATION_TYPE_KEY);
      }
      set
      {
        SetProperty(INSTALLATION_TYPE_KEY, value);
      }
    }

    public string OrganizationId
    {
      get
      {
        return GetProperty<string>(ORGANIZATION_ID_KEY);
      }
      set
      {
        SetProperty(ORGANIZATION_ID_KEY, value);
      }
    }

    public bool IsCloudInstall
    {
      get
      {
        // Case-sensitive comparison with the enum member's name: "Cloud" matches, while "cloud" or
        // an unset value gives false.
        return InstallationType == IndexType.Cloud.ToString();
      }
    }

    public bool IsOnPremiseRemoteInstall
    {
      get
      {
        return GetBoolProperty(IS_ON_PREMISE_REMOTE_INSTALL_KEY);
      }
      set
      {
        SetProperty(IS_ON_PREMISE_REMOTE_INSTALL_KEY, value);
      }
    }

    public bool IsAldevelActivated
    {
      get
      {
        return GetBoolProperty(IS_ALDEVEL_ACTIVATED_KEY);
      }
      set
      {
        SetProperty(IS_ALDEVEL_ACTIVATED_KEY, value);
      }
    }

    #endregion
  }
}
