/*
 * Setting of one security right; NotSet is zero and the default, the others allow or deny access
 * or inheritance.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
  [Serializable]
  public enum SitecoreWebServiceSecurityPermission
  {
    NotSet,
    AllowAccess,
    DenyAccess,
    AllowInheritance,
    DenyInheritance
  }
}
