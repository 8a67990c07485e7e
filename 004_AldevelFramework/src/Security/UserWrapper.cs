using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Encapsule la classe User de Sitecore.
    /// </summary>
    public class UserWrapper : IUser
    {
        /// <summary>
        /// The profile is wrapped only on first access and then cached for the life of this
        /// wrapper.
        /// </summary>
        private readonly Lazy<IUserProfile> m_UserProfile;
        /// <summary>
        /// Obtient l’usager Sitecore enveloppé.
        /// </summary>
        /// <value>L’usager Sitecore.</value>
        public User SitecoreUser { get; private set; }
        /// <summary>
        /// Construit une nouvelle instance de la classe UserWrapper.
        /// </summary>
        /// <param name="p_User">L’usager à encapsuler.</param>
        /// <exception cref="ArgumentNullException" />
        public UserWrapper(User p_User)
        {
            Precondition.NotNull(p_User, () => () => p_User);

            SitecoreUser = p_User;
            // The factory reads SitecoreUser.Profile at first access, not at construction.
            m_UserProfile = new Lazy<IUserProfile>(() => new UserProfileWrapper(SitecoreUser.Profile));
        }
        /// <summary>
        /// Obtient le nom de domaine de l’usager.
        /// </summary>
        /// <value>Le nom de domaine.</value>
        public string DomainName { get { return SitecoreUser.GetDomainName(); } }
        /// <summary>
        /// Obtient IsVirtual.
        /// </summary>
        /// <value>IsVirtual</value>
        public bool IsVirtual { get { return SitecoreUser.RuntimeSettings.IsVirtual; } }
        /// <summary>
        /// Obtient IsAdministrator.
        /// </summary>
        /// <value>IsAdministrator</value>
        public bool IsSitecoreAdministrator { get { return SitecoreUser.IsAdministrator; } }
        /// <summary>
        /// Obtient le nom local.
        /// </summary>
        /// <value>Le nom local.</value>
        public string LocalName { get { return SitecoreUser.LocalName; } }
        /// <summary>
        /// Obtient le nom.
        /// </summary>
        /// <value>Le nom.</value>
        public string Name { get { return SitecoreUser.Name; } }
        /// <summary>
        /// Obtient la liste des rôles.
        /// </summary>
        /// <value>Liste des rôles.</value>
        public IEnumerable<IRole> Roles { get { return SitecoreUser.Roles.Select(role => new RoleWrapper(role)); } }
        /// <summary>
        /// Permet de vérifier si l’usager a le rôle donné.
        /// </summary>
        /// <param name="p_RoleName">Nom du rôle à vérifier.</param>
        /// <returns>True, si l’usager a le rôle.</returns>
        public bool IsInRole(string p_RoleName)
        {
            return SitecoreUser.IsInRole(p_RoleName);
        }
        /// <summary>
        /// Obtient le profil.
        /// </summary>
        /// <value>Profil de l’usager</value>
        public IUserProfile Profile { get { return m_UserProfile.Value; } }
    }
}
