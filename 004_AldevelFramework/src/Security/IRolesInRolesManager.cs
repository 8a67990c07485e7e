/*
 * Answers nested-role questions: the everyone role, a role's members, and the roles of a role or
 * user, each query with a flag to include indirect membership.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Security
{
  public interface IRolesInRolesManager
  {
    IRole GetEveryoneRole();

    IEnumerable<IAccount> GetRoleMembers(IRole p_Role, bool p_IncludeIndirectMembership);

    IEnumerable<IRole> GetRolesForRole(IRole p_Role, bool p_IncludeIndirectMembership);

    IEnumerable<IRole> GetRolesForUser(IUser p_User, bool p_IncludeIndirectMembership);
  }
}
