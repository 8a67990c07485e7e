// Stand-in for the host's Sitecore.Security.Accounts.RolesInRolesManager: role memberships of users and roles, direct or inherited, from the domains' config.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Security.Domains;

namespace Sitecore.Security.Accounts
{
    public static class RolesInRolesManager
    {
        public static Role GetEveryoneRole()
        {
            return new Role("Everyone");
        }

        public static bool IsCreatorOwnerRole(Role role)
        {
            return role != null && string.Equals(role.Name, "Creator-Owner", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsCreatorOwnerRole(string roleName)
        {
            return IsCreatorOwnerRole(Role.FromName(roleName));
        }

        public static IEnumerable<Role> GetRolesForUser(User user, bool includeIndirectMembership)
        {
            return Expand(user.MemberOf, includeIndirectMembership);
        }

        public static IEnumerable<Role> GetRolesForRole(Role role, bool includeIndirectMembership)
        {
            return Expand(role.MemberOf, includeIndirectMembership);
        }

        public static IEnumerable<Role> GetRolesInRole(Role role, bool includeIndirectMembership)
        {
            return AllRoles().Where(candidate => GetRolesForRole(candidate, includeIndirectMembership).Contains(role)).ToList();
        }

        public static IEnumerable<User> GetUsersInRole(Role role, bool includeIndirectMembership)
        {
            return DomainManager.GetDomains().SelectMany(domain => domain.Users)
                .Where(user => GetRolesForUser(user, includeIndirectMembership).Contains(role)).ToList();
        }

        public static IEnumerable<Account> GetRoleMembers(Role role, bool includeIndirectMembership)
        {
            return GetUsersInRole(role, includeIndirectMembership).Cast<Account>().Concat(GetRolesInRole(role, includeIndirectMembership)).ToList();
        }

        private static IEnumerable<Role> AllRoles()
        {
            return DomainManager.GetDomains().SelectMany(domain => domain.Roles);
        }

        private static List<Role> Expand(IEnumerable<string> roleNames, bool includeIndirectMembership)
        {
            var roles = new List<Role>();
            var pending = new Queue<string>(roleNames);
            while (pending.Count > 0) {
                var role = Role.FromName(pending.Dequeue());
                if (roles.Contains(role)) {
                    continue;
                }
                roles.Add(role);
                if (includeIndirectMembership) {
                    role.MemberOf.ForEach(pending.Enqueue);
                }
            }
            return roles;
        }
    }
}
