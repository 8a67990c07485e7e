using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper pour Domain.
    /// </summary>
    public class DomainWrapper : IDomain
    {
        private readonly Domain m_Domain;
        /// <summary>
        /// Obtient le nom d'usager anonyme.
        /// </summary>
        /// <value>Le nom d'usager anonyme.</value>
        public string AnonymousUserName { get { return m_Domain.AnonymousUserName; } }
        /// <summary>
        /// Obtient le nom du rôle "Everyone".
        /// </summary>
        /// <value>Le nom du rôle "Everyone".</value>
        public string EveryoneRoleName { get { return m_Domain.EveryoneRoleName; } }
        /// <summary>
        /// Obtient le nom du domaine.
        /// </summary>
        /// <value>Le nom du domaine.</value>
        public string Name { get { return m_Domain.Name; } }
        /// <summary>
        /// Construit une nouvelle instance de la classe DomainWrapper.
        /// </summary>
        /// <param name="p_Domain">Domaine à encapsuler.</param>
        /// <exception cref="ArgumentNullException" />
        public DomainWrapper(Domain p_Domain)
        {
            // A wrapper never holds a null domain, so its members can dereference it freely.
            Precondition.NotNull(p_Domain, () => () => p_Domain);

            m_Domain = p_Domain;
        }
        /// <summary>
        /// Retourne le nombre d'usagers dans le domaine.
        /// </summary>
        /// <returns>Nombre d'usagers.</returns>
        public int GetUserCount()
        {
            return m_Domain.GetUserCount();
        }
        /// <summary>
        /// Retourne une énumération des usagers appartenant au domaine.
        /// </summary>
        /// <returns>Énumération d'usagers.</returns>
        public IEnumerable<IUser> GetUsers()
        {
            // Deferred: users are fetched and wrapped each time the result is enumerated.
            return m_Domain.GetUsers().Select(user => new UserWrapper(user));
        }
        /// <summary>
        /// Retourne une énumération des rôles appartenant au domaine.
        /// </summary>
        /// <returns>Énumération de rôles.</returns>
        public IEnumerable<IRole> GetRoles()
        {
            // Deferred: roles are fetched and wrapped each time the result is enumerated.
            return m_Domain.GetRoles().Select(role => new RoleWrapper(role));
        }
    }
}
