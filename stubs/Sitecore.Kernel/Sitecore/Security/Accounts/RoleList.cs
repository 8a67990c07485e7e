// Stand-in for the host's Sitecore.Security.Accounts.RoleList: the roles named in a list.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Security.Accounts
{
    public class RoleList : List<Role>
    {
        public static RoleList FromNames(IEnumerable<string> roleNames)
        {
            var roles = new RoleList();
            roles.AddRange(roleNames.Select(Role.FromName));
            return roles;
        }
    }
}
