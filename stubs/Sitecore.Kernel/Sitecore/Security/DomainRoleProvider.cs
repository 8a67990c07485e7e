// Stand-in for the host's role provider: the roles of the host config's domains and the users' direct memberships (see DomainManager);
// a site configures it as the <roleManager> default provider. It only reads: members that would change roles do nothing.
using System;
using System.Linq;
using System.Web.Security;
using Sitecore.Security.Domains;

namespace Sitecore.Security
{
    public class DomainRoleProvider : RoleProvider
    {
        public override string[] GetRolesForUser(string username)
        {
            var user = DomainManager.FindUser(username);
            return user == null ? new string[0] : user.MemberOf.ToArray();
        }

        public override bool RoleExists(string roleName) => DomainManager.FindRole(roleName) != null;

        public override bool IsUserInRole(string username, string roleName) => GetRolesForUser(username).Contains(roleName, StringComparer.OrdinalIgnoreCase);

        public override string[] GetAllRoles() => DomainManager.GetDomains().SelectMany(domain => domain.Roles).Select(role => role.Name).ToArray();

        public override string[] GetUsersInRole(string roleName)
        {
            return DomainManager.GetDomains().SelectMany(domain => domain.Users)
                .Where(user => user.MemberOf.Contains(roleName, StringComparer.OrdinalIgnoreCase)).Select(user => user.Name).ToArray();
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            return GetUsersInRole(roleName).Where(name => name.IndexOf(usernameToMatch, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }

        public override string ApplicationName { get; set; } = "sitecore";
        public override void CreateRole(string roleName)
        {
        }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => false;
        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
        }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
        }
    }
}
