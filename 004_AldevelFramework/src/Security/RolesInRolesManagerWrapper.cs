using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Security.Accounts;
using System.Collections.Generic;
using System.Linq;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper pour le RolesInRolesManager.
    /// </summary>
    public class RolesInRolesManagerWrapper : IRolesInRolesManager
    {
        /// <summary>
        /// Retourne le rôle "Tout le monde".
        /// </summary>
        /// <returns>Rôle "Tout le monde".</returns>
        public IRole GetEveryoneRole()
        {
            Role role = RolesInRolesManager.GetEveryoneRole();

            // Returns null when the host has no Everyone role.
            return role != null ? new RoleWrapper(role) : null;
        }
        /// <summary>
        /// Retourne une énumération des comptes membres d’un rôle donné.
        /// </summary>
        /// <param name="p_Role">Rôle.</param>
        /// <param name="p_IncludeIndirectMembership">Si la valeur est true, inclut les membres indirects.</param>
        /// <returns>Une énumération de comptes.</returns>
        public IEnumerable<IAccount> GetRoleMembers(IRole p_Role, bool p_IncludeIndirectMembership)
        {
            Precondition.NotNull(p_Role, () => () => p_Role);

            // Deferred: members are fetched and wrapped on each enumeration.
            return RolesInRolesManager.GetRoleMembers(p_Role.SitecoreRole, p_IncludeIndirectMembership).Select(account => new AccountWrapper(account));
        }
        /// <summary>
        /// Retourne une énumération des rôles hérités d’un rôle.
        /// </summary>
        /// <param name="p_Role">Rôle.</param>
        /// <param name="p_IncludeIndirectMembership">Si la valeur est true, inclut l’héritage indirect.</param>
        /// <returns>Énumération de rôles hérités du rôle courant.</returns>
        public IEnumerable<IRole> GetRolesForRole(IRole p_Role, bool p_IncludeIndirectMembership)
        {
            Precondition.NotNull(p_Role, () => () => p_Role);

            return RolesInRolesManager.GetRolesForRole(p_Role.SitecoreRole, p_IncludeIndirectMembership).Select(role => new RoleWrapper(role));
        }
        /// <summary>
        /// Retourne une énumération des rôles hérités d’un usager donné.
        /// </summary>
        /// <param name="p_User">Usager.</param>
        /// <param name="p_IncludeIndirectMembership">Si la valeur est true, inclut les rôles hérités.</param>
        /// <returns>Énumération des rôles hérités.</returns>
        public IEnumerable<IRole> GetRolesForUser(IUser p_User, bool p_IncludeIndirectMembership)
        {
            Precondition.NotNull(p_User, () => () => p_User);

            return RolesInRolesManager.GetRolesForUser(p_User.SitecoreUser, p_IncludeIndirectMembership).Select(role => new RoleWrapper(role));
        }
    }
}
