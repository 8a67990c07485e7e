using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  /// <summary>
  /// Represent the configurations of an ApiKeyPrivilege.
  /// </summary>
  public class ApiKeyPrivilegeConfig : AbstractCloudObject
  {
    /// <summary>
    /// The type parameter's name.
    /// </summary>
    public const string TYPE_PARAMETER_NAME = "type";

    /// <summary>
    /// The target domain parameter's name.
    /// </summary>
    public const string TARGET_DOMAIN_PARAMETER_NAME = "targetDomain";

    /// <summary>
    /// The owner parameter's name.
    /// </summary>
    public const string OWNER_PARAMETER_NAME = "owner";

    /// <summary>
    /// Gets or sets the privilege's type.
    /// </summary>
    public string Type
    {
      get
      {
        // Unset properties of this privilege read as empty strings, never null, through the
        // GetProperty default.
        return GetProperty(TYPE_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(TYPE_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets and sets the target domain.
    /// </summary>
    public string TargetDomain
    {
      get
      {
        return GetProperty(TARGET_DOMAIN_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(TARGET_DOMAIN_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Gets and sets the privilege's owner.
    /// </summary>
    public string Owner
    {
      get
      {
        return GetProperty(OWNER_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(OWNER_PARAMETER_NAME, value);
      }
    }
  }
}
