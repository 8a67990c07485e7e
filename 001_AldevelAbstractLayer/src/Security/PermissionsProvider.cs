using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Sitecore.Security.Accounts;
using Roles = System.Web.Security.Roles;
using Membership = System.Web.Security.Membership;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents permissions provider.
    /// </summary>
    public class PermissionsProvider : IPermissionsProvider, IDisposable
    {
        #region Public members

        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionsProvider"/> class.
        /// </summary>
        /// <param name="p_AnonymousUsers">Anonymous users.</param>
        public PermissionsProvider(string p_AnonymousUsers)
            : this(p_AnonymousUsers, new AldevelSettings(new SettingsWrapper()))
        {
        }
        #endregion Constructors and Destructor

        #region Methods

        #region Public Methods
        /// <summary>
        /// Common method for all security providers, used in order to test availability of new users whenever
        /// need to index permissions again.
        /// </summary>
        public void ClearIdentityExistenceCache()
        {
            // Only the existence caches are cleared, so a newly created user or role gets looked
            // up again. User, group and role-membership entries stay cached for the life of this
            // instance.
            this.m_RoleExistenceCache.Clear();
            this.m_UserExistenceCache.Clear();
        }

        /// <summary>
        /// Disposes instance allocated resources.
        /// </summary>
        public void Dispose()
        {
            // Only the group cache is disposed here.
            this.m_GroupCache.Dispose();
        }

        /// <summary>
        /// Obtains security model for given access rules hierarchy.
        /// </summary>
        /// <param name="p_AccessRulesHierarchy">Reference to an instance of an access rules hierarchy.</param>
        /// <param name="p_OwnerName">Identifies the owner to be assigned as item's creator.</param>
        /// <returns>An instance of <see cref="SecurityModel"/> object.</returns>
        public SecurityModel GetSecurityModel(AccessRulesHierarchy p_AccessRulesHierarchy, string p_OwnerName)
        {
            Precondition.NotNull(p_AccessRulesHierarchy, () => p_AccessRulesHierarchy);

            // Caches are passed in by reference, so lookups made for one item are reused for the
            // next ones.
            return SecurityUtilities.GetPermissions(
                p_AccessRulesHierarchy,
                p_OwnerName,
                this.m_AnonymousUsers,
                this.m_UserCache,
                this.m_GroupCache,
                this.m_RolesForUserCache,
                this.m_RoleExistenceCache,
                this.m_UserExistenceCache,
                this.m_AldevelSettings
            );
        }
        #endregion
        #endregion
        #endregion
        #region Private / protected members

        #region Fields
        /// <summary>
        /// Represents user cache.
        /// </summary>
        private readonly LazyCache<string, IdentityModel> m_UserCache;

        /// <summary>
        /// Represents group cache.
        /// </summary>
        private readonly LazyCache<string, IdentityModel> m_GroupCache;

        /// <summary>
        /// Represents cache of roles for users.
        /// </summary>
        private readonly LazyCache<string, IEnumerable<IRole>> m_RolesForUserCache;

        /// <summary>
        /// Represents cache for role existence.
        /// </summary>
        private readonly LazyCache<string, bool> m_RoleExistenceCache;

        /// <summary>
        /// Represents cache for user existence.
        /// </summary>
        private readonly LazyCache<string, bool> m_UserExistenceCache;

        /// <summary>
        /// Represents Aldevel settings.
        /// </summary>
        private readonly IAldevelSettings m_AldevelSettings;

        /// <summary>
        /// Represents anonymous users collection.
        /// </summary>
        private ICollection<string> m_AnonymousUsers;
        #endregion

        #region Consructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionsProvider"/> class.
        /// </summary>
        /// <param name="p_AnonymousUsers">Anonymous users.</param>
        /// <param name="p_AldevelSettings">Aldevel settings.</param>
        internal PermissionsProvider(string p_AnonymousUsers, IAldevelSettings p_AldevelSettings)
        {
            // An empty anonymous-users string is rejected here. A string made only of separators
            // passes this check and leaves the anonymous list empty.
            Precondition.NotEmpty(p_AnonymousUsers, () => p_AnonymousUsers);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            this.m_UserCache = new LazyCache<string, IdentityModel>(
                (userName) => new IdentityModel
                {
                    Identity = userName,
                    Type = "User",
                    SecurityType = "Sitecore",
                    NameIsCaseSensitive = false
                }
            );

            this.m_GroupCache = new LazyCache<string, IdentityModel>(
                (groupName) => new IdentityModel
                {
                    Identity = groupName,
                    Type = "Group",
                    SecurityType = "Sitecore",
                    NameIsCaseSensitive = false
                }
            );

            this.m_RolesForUserCache = new LazyCache<string, IEnumerable<IRole>>(
                (userName) => RoleList.FromNames(Roles.Provider.GetRolesForUser(userName)).Select(
                    (role) => new RoleWrapper(role)
                )
            );

            this.m_RoleExistenceCache = new LazyCache<string, bool>(
                (role) => Roles.Provider.RoleExists(role)
            );

            this.m_UserExistenceCache = new LazyCache<string, bool>(
                (user) => Membership.GetUser(user) != null
            );

            this.m_AldevelSettings = p_AldevelSettings;

            // This must run after the caches are built because it fills the last field that
            // GetSecurityModel reads.
            this.ParseAnonymousUsers(p_AnonymousUsers);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Parses anonymous users.
        /// </summary>
        /// <param name="p_AnonymousUsers">Anonymous users represented as string.</param>
        private void ParseAnonymousUsers(string p_AnonymousUsers)
        {
            // Splits on ';' only, so "a; ;b" gives "a" and "b". Duplicates are kept, and case is
            // left as given.
            string[] splittedUsers = p_AnonymousUsers.Split(
                new[] { ';' },
                StringSplitOptions.RemoveEmptyEntries
            );

            this.m_AnonymousUsers = new List<string>();
            foreach (string user in splittedUsers)
            {
                string trimmedUser = user.Trim();

                if (!string.IsNullOrWhiteSpace(trimmedUser))
                {
                    this.m_AnonymousUsers.Add(trimmedUser);
                }
            }
        }
        #endregion Private methods
        #endregion
    }
}
