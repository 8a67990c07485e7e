using Sitecore.Security.Accounts;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d'instancier un UserSwicher
    /// </summary>
    public class UserSwitcherFactory : IUserSwitcherFactory
    {
        /// <summary>
        /// Permet de créer un context switcher pour temporairement changer l'usager en cours.
        /// </summary>
        /// <param name="p_Username">Nom de l'usager à utiliser dans le bloc.</param>
        /// <param name="p_IsAuthenticated">Si true, l'usager doit être authentifié.</param>
        /// <returns>Retourne un IUserSwitcher</returns>
        public IUserSwitcher CreateUserContextSwitcher(string p_Username, bool p_IsAuthenticated)
        {
            // The context user changes from this call until the returned object is disposed. Wrap
            // it in a using block.
            return new UserSwitcherWrapper(new UserSwitcher(p_Username, p_IsAuthenticated));
        }
    }
}
