using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Cache-side form of a security entity. It uses the lowercase keys "name", "type" and "info", so
  /// its dictionaries are not read by SecurityEntity.
  /// </summary>
  public class SecurityCacheEntity : AbstractCloudObject
  {
    public const string NAME_PROPERTY = "name";
    public const string TYPE_PROPERTY = "type";
    /// <summary>
    /// "info" here holds what SecurityEntity stores under "AdditionalInfo".
    /// </summary>
    public const string ADDITIONAL_INFO_PROPERTY = "info";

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
    public IDictionary<string, string> Info
    {
      // An absent "info" key gives an empty dictionary.
      get { return GetProperty(ADDITIONAL_INFO_PROPERTY, new Dictionary<string, string>(), true); }
      set { SetProperty(ADDITIONAL_INFO_PROPERTY, value); }
    }

    public SecurityCacheEntity()
    {
    }

    public SecurityCacheEntity(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
