using Sitecore.Security.Accounts;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper temporaire pour l'objet UserSwitcher
    /// </summary>
    public class UserSwitcherWrapper : IUserSwitcher
    {
        private readonly UserSwitcher m_UserSwitcher;
        public UserSwitcherWrapper(UserSwitcher p_UserSwitcher)
        {
            m_UserSwitcher = p_UserSwitcher;
        }
        /// <summary>
        /// Retourne vers l'usager précédant.
        /// </summary>
        public void Dispose()
        {
            // Disposing restores the previous context user.
            m_UserSwitcher.Dispose();
        }
    }
}
