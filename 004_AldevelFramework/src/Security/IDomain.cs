/*
 * Describes a security domain by name, with its anonymous-user and everyone-role names, and lists
 * or counts its users and lists its roles.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Security
{
  public interface IDomain
  {
    string AnonymousUserName { get; }

    string EveryoneRoleName { get; }

    string Name { get; }

    int GetUserCount();

    IEnumerable<IUser> GetUsers();

    IEnumerable<IRole> GetRoles();
  }
}
