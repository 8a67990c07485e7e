using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using System;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper pour l’objet Role.
    /// </summary>
    public class RoleWrapper : IRole
    {
        /// <summary>
        /// Obtient le nom du rôle.
        /// </summary>
        /// <value>Le nom du rôle.</value>
        public string Name { get { return SitecoreRole.Name; } }
        /// <summary>
        /// Obtient le rôle encapsulé.
        /// </summary>
        /// <value>Rôle encapsulé.</value>
        public Role SitecoreRole { get; private set; }
        /// <summary>
        /// Construit une nouvelle instance de la classe RoleWrapper.
        /// </summary>
        /// <param name="p_Role">Rôle à encapsuler.</param>
        /// <exception cref="ArgumentNullException" />
        public RoleWrapper(Role p_Role)
        {
            // A wrapper never holds a null role, so Name can dereference it freely.
            Precondition.NotNull(p_Role, () => () => p_Role);

            SitecoreRole = p_Role;
        }
    }
}
