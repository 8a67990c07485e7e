/*
 * Holds a list of permission sets, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions
{
  public class CloudPermissionLevel
  {
    public IList<CloudPermissionSet> PermissionSets { get; set; }
  }
}
