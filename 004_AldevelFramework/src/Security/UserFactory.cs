using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using System;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d’instancier des objets implémentant l’interface IUser.
    /// </summary>
    public class UserFactory : IUserFactory
    {
        /// <summary>
        /// Retourne un usager depuis son nom.
        /// </summary>
        /// <param name="p_UserName">Nom complet de l’usager.</param>
        /// <param name="p_IsAuthenticated">Si true, l’usager doit être authentifié.</param>
        /// <returns>Usager.</returns>
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="ArgumentException" />
        public IUser FromName(string p_UserName, bool p_IsAuthenticated)
        {
            Precondition.NotEmpty(p_UserName, () => () => p_UserName);

            User user = User.FromName(p_UserName, p_IsAuthenticated);

            // Returns null when no user matches, so callers must check.
            return user != null ? new UserWrapper(user) : null;
        }
    }
}
