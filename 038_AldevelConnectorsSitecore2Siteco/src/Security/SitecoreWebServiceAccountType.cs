/*
 * Kinds of security account: a role, a user, or Unknown as the default.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
  [Serializable]
  public enum SitecoreWebServiceAccountType
  {
    Unknown,
    Role,
    User
  }
}
