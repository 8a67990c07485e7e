using Sitecore.Security.Accounts;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d’instancier des objets implémentant l’interface Role.
    /// </summary>
    public class RoleFactory : IRoleFactory
    {
        /// <summary>
        /// Retourne un rôle à partir de son nom.
        /// </summary>
        /// <param name="p_RoleName">Nom du rôle.</param>
        /// <returns>Rôle.</returns>
        /// <exception cref="ArgumentNullException" />
        public IRole FromName(string p_RoleName)
        {
            // Role.FromName must return a non-null role, or the RoleWrapper precondition throws.
            return new RoleWrapper(Role.FromName(p_RoleName));
        }
    }
}
