/*
 * Converts a security model into a list of cloud permission levels by walking its nesting: each
 * permission level becomes a cloud level, each of its permission sets a cloud set, and each
 * allowed or denied identity a cloud identity. Counts and order are kept at every level, and the
 * class holds no state between calls.
 */
using System.Collections.Generic;
using Aldevel.AbstractLayer.Security;
using Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.DocumentManagement.Permissions
{
  /// <summary>
  /// Maps the Abstract Layer Permission to Cloud Permission.
  /// </summary>
  public class CloudSecurityMapper : ISecurityModelMapper<IList<CloudPermissionLevel>>
  {
    /// <summary>
    /// A model with no permission levels yields an empty list; the model and its collections are
    /// not null-checked, so a null one throws when accessed.
    /// </summary>
    public IList<CloudPermissionLevel> MapSecurities(SecurityModel p_SecurityModel)
    {
      IList<CloudPermissionLevel> cloudPermissionLevels = new List<CloudPermissionLevel>();

      foreach (PermissionLevel permissionLevel in p_SecurityModel.PermissionLevels)
      {
        cloudPermissionLevels.Add(MapPermissionLevel(permissionLevel));
      }

      return cloudPermissionLevels;
    }

    private CloudPermissionLevel MapPermissionLevel(PermissionLevel p_PermissionLevel)
    {
      IList<CloudPermissionSet> permissionSets = new List<CloudPermissionSet>();

      foreach (PermissionSet permissionSet in p_PermissionLevel.PermissionSets)
      {
        permissionSets.Add(MapPermissionSet(permissionSet));
      }

      return new CloudPermissionLevel
      {
        PermissionSets = permissionSets
      };
    }

    /// <summary>
    /// Allowed and denied identities go through the same helper separately, so the two lists stay
    /// apart and keep their own order.
    /// </summary>
    private CloudPermissionSet MapPermissionSet(PermissionSet p_PermissionsSet)
    {
      return new CloudPermissionSet
      {
        AllowAnonymous = p_PermissionsSet.AllowAnonymous,
        Name = p_PermissionsSet.Name,
        AllowedPermissions = MapIdentities(p_PermissionsSet.AllowedIdentities),
        DeniedPermissions = MapIdentities(p_PermissionsSet.DeniedIdentities)
      };
    }

    private IList<CloudIdentity> MapIdentities(IList<IdentityModel> p_Identities)
    {
      IList<CloudIdentity> identityPermissions = new List<CloudIdentity>();

      foreach (IdentityModel identity in p_Identities)
      {
        identityPermissions.Add(MapIdentity(identity));
      }

      return identityPermissions;
    }

    /// <summary>
    /// Only the identity value and its type are copied into the cloud identity.
    /// </summary>
    private CloudIdentity MapIdentity(IdentityModel p_Identity)
    {
      return new CloudIdentity
      {
        Identity = p_Identity.Identity,
        IdentityType = p_Identity.Type
      }; 
    }
  }
}
