/*
 * Which permission kind a rule concerns: none, access, inheritance, or any.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
  [Serializable]
  public enum SitecoreWebServicePermissionType
  {
    None,
    Access,
    Inheritance,
    Any
  }
}
