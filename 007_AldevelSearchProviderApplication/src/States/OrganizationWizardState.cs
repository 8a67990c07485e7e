/*
 * Organization subset of the configuration wizard state. It uses the same keys and accessors over
 * the base StateBag, but lacks the two flags. Unset strings read as null.
 */
using Aldevel.SearchProvider.Applications.Shell.Controls.States;

namespace Aldevel.SearchProvider.Applications.States
{
  public class OrganizationWizardState : AbstractWizardState, IOrganizationWizardState
  {
    #region Constants

    /// <summary>
    /// Same key strings as AldevelConfigurationWizardState, so one StateBag can be read through
    /// either class.
    /// </summary>
    private const string ACCESS_TOKEN_KEY = "ACCESS_TOKEN_KEY";
    private const string API_KEY_KEY = "API_KEY_KEY";
    private const string SEARCH_API_KEY_KEY = "SEARCH_API_KEY_KEY";
    private const string ORGANIZATION_ID_KEY = "ORGANIZATION_ID_KEY";
    private const string INSTALLATION_TYPE_KEY = "INSTALLATION_TYPE_KEY";

    #endregion

    #region Properties

    /// <summary>
    /// True only when InstallationType exactly equals the name of IndexType.Cloud; an unset type
    /// gives false.
    /// </summary>
    public bool IsCloudInstall
    {
      get
      {
        return InstallationType == IndexType.Cloud.ToString();
      }
    }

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

    #endregion
  }
}
