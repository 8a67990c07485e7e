/*
 * Wraps a Sitecore user, exposing its full, domain and local names, status flags, roles and
 * profile, plus a role check by name.
 */
using System.Collections.Generic;
using Sitecore.Security.Accounts;

namespace Aldevel.Framework.Security
{
  public interface IUser
  {
    User SitecoreUser { get; }

    string DomainName { get; }

    bool IsVirtual { get; }

    bool IsSitecoreAdministrator { get; }

    string LocalName { get; }

    string Name { get; }

    IEnumerable<IRole> Roles { get; }

    IUserProfile Profile { get; }

    bool IsInRole(string p_RoleName);
  }
}
