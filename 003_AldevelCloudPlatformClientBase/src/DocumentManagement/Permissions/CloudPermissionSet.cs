/*
 * Names a set of allowed and denied identities, with a flag for anonymous access.
 */
using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions
{
  public class CloudPermissionSet
  {
    #region Properties

    public string Name { get; set; }

    public bool AllowAnonymous { get; set; }

    public IList<CloudIdentity> AllowedPermissions { get; set; }
    
    public IList<CloudIdentity> DeniedPermissions { get; set; }

    #endregion

    #region .Ctors

    /// <summary>
    /// Both identity lists start empty rather than null, so callers can add to them right after
    /// construction.
    /// </summary>
    public CloudPermissionSet()
    {
      AllowedPermissions = new List<CloudIdentity>();
      DeniedPermissions = new List<CloudIdentity>();
    }

    #endregion
  }
}
