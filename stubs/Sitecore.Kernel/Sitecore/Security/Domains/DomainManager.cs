// Stand-in for the host's Sitecore.Security.Domains.DomainManager: the domains, users and roles of the host config's
// <domains><domain name=".."><user name=".." password=".." email=".." administrator="true" roles="d\r1|d\r2"/><role name=".." roles=".."/></domain></domains>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Security.Accounts;

namespace Sitecore.Security.Domains
{
    public static class DomainManager
    {
        private static List<Domain> s_Domains;

        private static List<Domain> Domains
        {
            get { return s_Domains ?? (s_Domains = Load()); }
        }

        /// <summary>Forgets the loaded domains, so that they are read again from the config.</summary>
        public static void Reset()
        {
            s_Domains = null;
        }

        public static bool DomainExists(string domainName)
        {
            return GetDomain(domainName) != null;
        }

        public static Domain GetDomain(string domainName)
        {
            return Domains.FirstOrDefault(domain => string.Equals(domain.Name, domainName, StringComparison.OrdinalIgnoreCase));
        }

        public static IEnumerable<string> GetDomainNames()
        {
            return Domains.Select(domain => domain.Name).ToList();
        }

        public static IEnumerable<Domain> GetDomains()
        {
            return Domains;
        }

        internal static User FindUser(string userName)
        {
            var domain = GetDomain(Domain.ExtractDomainName(userName));
            return domain == null ? null : domain.Users.FirstOrDefault(user => string.Equals(user.Name, userName, StringComparison.OrdinalIgnoreCase));
        }

        internal static Role FindRole(string roleName)
        {
            var domain = GetDomain(Domain.ExtractDomainName(roleName));
            return domain == null ? null : domain.Roles.FirstOrDefault(role => string.Equals(role.Name, roleName, StringComparison.OrdinalIgnoreCase));
        }

        private static List<Domain> Load()
        {
            var domains = new List<Domain>();
            // Users, their plain-text passwords, administrator flags and role memberships are read
            // from the config rather than from membership and role stores, and each name is given
            // its domain prefix, so "bob" in domain "extranet" is stored as "extranet\bob".
            foreach (XmlElement node in Factory.GetConfigNodes("domains/domain")) {
                var domain = new Domain(node.GetAttribute("name"));
                foreach (XmlElement userNode in node.SelectNodes("user")) {
                    var user = new User(domain.Name + "\\" + userNode.GetAttribute("name"), true) { Password = userNode.GetAttribute("password") };
                    user.RuntimeSettings.IsAdministrator = userNode.GetAttribute("administrator") == "true";
                    user.Profile.Email = userNode.GetAttribute("email");
                    user.MemberOf.AddRange(SplitNames(userNode.GetAttribute("roles")));
                    domain.Users.Add(user);
                }
                foreach (XmlElement roleNode in node.SelectNodes("role")) {
                    var role = new Role(domain.Name + "\\" + roleNode.GetAttribute("name"));
                    role.MemberOf.AddRange(SplitNames(roleNode.GetAttribute("roles")));
                    domain.Roles.Add(role);
                }
                domains.Add(domain);
            }
            return domains;
        }

        private static IEnumerable<string> SplitNames(string names)
        {
            return names.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim());
        }
    }
}
