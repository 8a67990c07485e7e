using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Holds security entities split by account type, with each list stored under its own key in the
  /// property store.
  /// </summary>
  public class SecurityEntitySet : AbstractCloudObject
  {
    public const string MEMBERS_PROPERTY = "Members";
    public const string MAPPINGS_PROPERTY = "Mappings";
    public const string DELETED_PROPERTY = "Deleted";

    /// <summary>
    /// A collection containing only <see cref="ExpandedSecurityEntity"/> of type GROUP.
    /// </summary>
    public IList<ExpandedSecurityEntity> Members
    {
      // When the key is absent, a new empty list is returned on each read.
      get { return GetProperty<List<ExpandedSecurityEntity>>(MEMBERS_PROPERTY, new List<ExpandedSecurityEntity>()); }
      set { SetProperty(MEMBERS_PROPERTY, value); }
    }

    /// <summary>
    /// A collection containing only <see cref="ExpandedSecurityEntity"/> of type USER.
    /// </summary>
    public IList<ExpandedSecurityEntity> Mappings
    {
      get { return GetProperty<List<ExpandedSecurityEntity>>(MAPPINGS_PROPERTY, new List<ExpandedSecurityEntity>()); }
      set { SetProperty(MAPPINGS_PROPERTY, value); }
    }

    /// <summary>
    /// A collection of deleted <see cref="ExpandedSecurityEntity"/>.
    /// </summary>
    public IList<ExpandedSecurityEntity> DeletedEntities
    {
      get { return GetProperty<List<ExpandedSecurityEntity>>(DELETED_PROPERTY, new List<ExpandedSecurityEntity>()); }
      set { SetProperty(DELETED_PROPERTY, value); }
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SecurityEntitySet()
    {
      // Stores empty lists under all three keys so that each getter finds a stored list instead of
      // a default.
      Members = new List<ExpandedSecurityEntity>();
      Mappings = new List<ExpandedSecurityEntity>();
      DeletedEntities = new List<ExpandedSecurityEntity>();
    }

    /// <summary>
    /// Split a list of <see cref="ExpandedSecurityEntity"/> into group and user into a <see cref="SecurityEntitySet"/>.
    /// </summary>
    /// <param name="p_Entities">The list of <see cref="ExpandedSecurityEntity"/> to split.</param>
    public SecurityEntitySet(IList<ExpandedSecurityEntity> p_Entities)
    {
      // Obtain the user.
      Mappings = p_Entities.Where(entity => entity.Identity.AccountType.IsUser).ToList();

      // Obtain the group.
      Members = p_Entities.Where(entity => entity.Identity.AccountType.IsGroup).ToList();
    }
  }
}
