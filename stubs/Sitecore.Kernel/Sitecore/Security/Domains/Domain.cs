// Stand-in for the host's Sitecore.Security.Domains.Domain: a security domain holding the users and roles the host config declares for it.
using System.Collections.Generic;
using Sitecore.Security.Accounts;

namespace Sitecore.Security.Domains
{
    public class Domain
    {
        public Domain(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string AnonymousUserName
        {
            get { return Name + "\\Anonymous"; }
        }

        public string EveryoneRoleName
        {
            get { return Name + "\\Everyone"; }
        }

        /// <summary>
        /// Users and Roles are plain lists filled from the config, and GetUsers and GetRoles hand
        /// these same lists back instead of querying a membership or role provider.
        /// </summary>
        public List<User> Users { get; } = new List<User>();

        public List<Role> Roles { get; } = new List<Role>();

        public int GetUserCount()
        {
            return Users.Count;
        }

        public IEnumerable<User> GetUsers()
        {
            return Users;
        }

        public IEnumerable<Role> GetRoles()
        {
            return Roles;
        }

        /// <summary>One page (from 0) of the domain's users.</summary>
        public IEnumerable<User> GetUsers(int pageIndex, int pageSize)
        {
            return System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(Users, pageIndex * pageSize), pageSize);
        }

        public Role GetEveryoneRole()
        {
            return Role.FromName(EveryoneRoleName);
        }

        public User GetAnonymousUser()
        {
            return User.FromName(AnonymousUserName, false);
        }

        public static string ExtractDomainName(string accountName)
        {
            int index = (accountName ?? string.Empty).IndexOf('\\');
            return index > 0 ? accountName.Substring(0, index) : string.Empty;
        }

        public static Domain GetDomain(string domainName)
        {
            return DomainManager.GetDomain(domainName);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
