using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  /// <summary>
  /// Represents the configurations of a Aldevel Cloud Platform's API key.
  /// </summary>
  public class ApiKeyConfig : AbstractCloudObject
  {
    /// <summary>
    /// Applied by the constructor, so a new key is never without a display name.
    /// </summary>
    private const string DEFAULT_API_KEY_NAME = "Sitecore API key";

    /// <summary>
    /// The display name parameter's name.
    /// </summary>
    public const string DISPLAY_NAME_PARAMETER_NAME = "displayName";

    /// <summary>
    /// The description parameter's name.
    /// </summary>
    public const string DESCRIPTION_PARAMETER_NAME = "description";

    /// <summary>
    /// The enabled parameter's name.
    /// </summary>
    public const string ENABLED_PARAMETER_NAME = "enabled";
    
    /// <summary>
    /// The id parameter's name.
    /// </summary>
    public const string ID_PARAMETER_NAME = "id";

    /// <summary>
    /// The privileges parameter's name.
    /// </summary>
    public const string PRIVILEGES_PARAMETER_NAME = "privileges";

    /// <summary>
    /// The value parameter's name.
    /// </summary>
    public const string VALUE_PARAMETER_NAME = "value";

    /// <summary>
    /// Gets or sets the API key's display name.
    /// </summary>
    public string DisplayName
    {
      get
      {
        return GetProperty(DISPLAY_NAME_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(DISPLAY_NAME_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets or sets the API key's description.
    /// </summary>
    public string Description
    {
      get
      {
        return GetProperty(DESCRIPTION_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(DESCRIPTION_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets or sets a value telling if the API key is enabled or not.
    /// </summary>
    public bool Enabled
    {
      get
      {
        // A key with no stored "enabled" value reads as enabled.
        return GetProperty(ENABLED_PARAMETER_NAME, true);
      }
      set
      {
        SetProperty(ENABLED_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets the API key's id.
    /// </summary>
    public string Id
    {
      get
      {
        return GetProperty(ID_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(ID_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets the API key's privileges.
    /// </summary>
    public IList<ApiKeyPrivilegeConfig> Privileges
    {
      // When absent, each read returns a new empty list that is not stored, so adding to it is
      // lost unless the list is set back.
      get { return GetProperty(PRIVILEGES_PARAMETER_NAME, new List<ApiKeyPrivilegeConfig>()); }
      set { SetProperty(PRIVILEGES_PARAMETER_NAME, value); }
    }

    /// <summary>
    /// Gets the API key value.
    /// </summary>
    public string Value
    {
      get
      {
        // An unset value reads as an empty string, not null.
        return GetProperty(VALUE_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(VALUE_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Initialize a new instance of the <see cref="ApiKeyConfig"/> class.
    /// </summary>
    public ApiKeyConfig()
    {
      // These go through SetProperty, so a freshly built object already holds a display name and
      // an empty privileges list.
      DisplayName = DEFAULT_API_KEY_NAME;
      Privileges = new List<ApiKeyPrivilegeConfig>();
    }
  }
}
