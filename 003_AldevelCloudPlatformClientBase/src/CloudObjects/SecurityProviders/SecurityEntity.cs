using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// A named user or group identity. Its keys "Name", "Type" and "AdditionalInfo" are PascalCase.
  /// </summary>
  public class SecurityEntity : AbstractCloudObject
  {
    public const string NAME_PROPERTY = "Name";
    public const string TYPE_PROPERTY = "Type";
    public const string ADDITIONAL_INFO_PROPERTY = "AdditionalInfo";

    /// <summary>
    /// Gets the identifier of the entity. For e.g. a domain account for AD or a generated identifier for Aldevel File Managed
    /// </summary>
    public string Name
    {
      get { return GetProperty(NAME_PROPERTY, ""); }
      set { SetProperty(NAME_PROPERTY, value); }
    }

    /// <summary>
    /// Gets the type of the entity. Most commonly USER or GROUP.
    /// </summary>
    public string Type
    {
      get { return GetProperty(TYPE_PROPERTY, ""); }
      set { SetProperty(TYPE_PROPERTY, value); }
    }

    /// <summary>
    /// Gets the account type of the entity.
    /// </summary>
    public SecurityProviderAccountType AccountType => new SecurityProviderAccountType(Type);

    /// <summary>
    /// Gets the contextual information associated with the entity
    /// </summary>
    public IDictionary<string, string> AdditionalInfo
    {
      get { return GetProperty(ADDITIONAL_INFO_PROPERTY, new Dictionary<string, string>(), true); }
      set { SetProperty(ADDITIONAL_INFO_PROPERTY, value); }
    }

    /// <summary>
    /// Skips the checks below, so Name and Type may stay "" here.
    /// </summary>
    public SecurityEntity()
    {
    }

    public SecurityEntity(string p_Name, string p_Type)
    {
      // Rejects empty name and type before anything is stored, so a half-built entity is never
      // left behind.
      Precondition.NotEmpty(p_Name, () => () => p_Name);
      Precondition.NotEmpty(p_Type, () => () => p_Type);

      Name = p_Name;
      Type = p_Type;
    }

    public static SecurityEntity CreateGroup(string p_Name)
    {
      // "GROUP" and "USER" are the two Type values this class produces itself.
      return new SecurityEntity(p_Name, "GROUP");
    }

    public static SecurityEntity CreateUser(string p_Name)
    {
      return new SecurityEntity(p_Name, "USER");
    }
  }
}
