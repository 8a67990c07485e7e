using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// An identity together with its members, mappings and well-known entities. Keys are PascalCase,
  /// unlike SecurityCacheEntity's.
  /// </summary>
  public class ExpandedSecurityEntity : AbstractCloudObject
  {
    public const string IDENTITY_PROPERTY = "Identity";
    public const string MEMBERS_PROPERTY = "Members";
    public const string MAPPINGS_PROPERTY = "Mappings";
    public const string WELLKNOWNS_PROPERTY = "WellKnowns";

    /// <summary>
    /// Gets the Security Entity for this identity.
    /// </summary>
    public SecurityEntity Identity
    {
      // default(SecurityEntity) is null, so Identity is null until set or supplied.
      get { return GetProperty(IDENTITY_PROPERTY, default(SecurityEntity)); }
      set { SetProperty(IDENTITY_PROPERTY, value); }
    }

    /// <summary>
    /// Gets the list of security entities that are members of identity
    /// </summary>
    public IList<SecurityEntity> Members
    {
      // An absent key yields a new empty list on each read.
      get { return GetProperty(MEMBERS_PROPERTY, new List<SecurityEntity>()); }
      set { SetProperty(MEMBERS_PROPERTY, value); }
    }

    /// <summary>
    /// Gets the list of mapping that apply to this identity
    /// </summary>
    public IList<SecurityEntity> Mappings
    {
      get { return GetProperty(MAPPINGS_PROPERTY, new List<SecurityEntity>()); }
      set { SetProperty(MAPPINGS_PROPERTY, value); }
    }

    public IList<SecurityEntity> WellKnowns
    {
      get { return GetProperty(WELLKNOWNS_PROPERTY, new List<SecurityEntity>()); }
      set { SetProperty(WELLKNOWNS_PROPERTY, value); }
    }

    /// <summary>
    /// Stores empty lists up front so a new instance carries all three keys before anything is
    /// added.
    /// </summary>
    public ExpandedSecurityEntity()
    {
      Members = new List<SecurityEntity>();
      Mappings = new List<SecurityEntity>();
      WellKnowns = new List<SecurityEntity>();
    }
  }
}
