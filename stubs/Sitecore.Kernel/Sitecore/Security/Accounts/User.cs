// Stand-in for the host's Sitecore.Security.Accounts.User: a user of a domain, with its roles (direct and inherited) from the host config.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Security.Accounts
{
    public class User : Account
    {
        public User(string name, bool isAuthenticated) : base(name, AccountType.User)
        {
            IsAuthenticated = isAuthenticated;
        }

        public bool IsAuthenticated { get; private set; }

        public bool IsAdministrator
        {
            get { return RuntimeSettings.IsAdministrator; }
        }

        public UserRuntimeSettings RuntimeSettings { get; } = new UserRuntimeSettings();

        public UserProfile Profile { get; } = new UserProfile();

        /// <summary>Names of the roles this user is directly a member of.</summary>
        public List<string> MemberOf { get; } = new List<string>();

        public IEnumerable<Role> Roles
        {
            get { return RolesInRolesManager.GetRolesForUser(this, true); }
        }

        public bool IsInRole(string roleName)
        {
            return Roles.Any(role => string.Equals(role.Name, roleName, System.StringComparison.OrdinalIgnoreCase));
        }

        public static User Current
        {
            get { return Context.User; }
        }

        public static User FromName(string userName, bool isAuthenticated)
        {
            var known = Domains.DomainManager.FindUser(userName);
            if (known == null) {
                return new User(userName, isAuthenticated);
            }
            var user = new User(known.Name, isAuthenticated);
            user.MemberOf.AddRange(known.MemberOf);
            user.RuntimeSettings.IsAdministrator = known.IsAdministrator;
            user.Profile.Email = known.Profile.Email;
            user.Profile.FullName = known.Profile.FullName;
            user.Password = known.Password;
            return user;
        }

        public static bool Exists(string userName)
        {
            return Domains.DomainManager.FindUser(userName) != null;
        }

        internal string Password { get; set; }
    }
}
