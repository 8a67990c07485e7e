// Stand-in for the host's Sitecore.Security.Accounts.Role: a role of a domain; the roles it is a member of come from the host config.
using System.Collections.Generic;

namespace Sitecore.Security.Accounts
{
    public class Role : Account
    {
        public Role(string name) : base(name, AccountType.Role)
        {
        }

        /// <summary>Names of the roles this role is a member of.</summary>
        public List<string> MemberOf { get; } = new List<string>();

        /// <summary>The global everyone role or a domain's one.</summary>
        public bool IsEveryone => LocalName.Equals("Everyone", System.StringComparison.OrdinalIgnoreCase);

        public static Role FromName(string roleName)
        {
            return Domains.DomainManager.FindRole(roleName) ?? new Role(roleName);
        }

        public static bool Exists(string roleName)
        {
            return Domains.DomainManager.FindRole(roleName) != null;
        }
    }
}
