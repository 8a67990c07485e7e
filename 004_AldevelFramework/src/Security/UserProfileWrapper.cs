using Aldevel.Framework.CNL;
using Sitecore.Security;
using System;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper pour UserProfile.
    /// </summary>
    public class UserProfileWrapper : IUserProfile
    {
        private readonly UserProfile m_Profile;
        /// <summary>
        /// Construit une nouvelle instance de la classe UserProfileWrapper.
        /// </summary>
        /// <param name="p_Profile">Profil à encapsuler.</param>
        /// <exception cref="ArgumentNullException" />
        public UserProfileWrapper(UserProfile p_Profile)
        {
            // A wrapper never holds a null profile, so Email can dereference it freely.
            Precondition.NotNull(p_Profile, () => () => p_Profile);

            m_Profile = p_Profile;
        }
        /// <summary>
        /// Obtient le courriel.
        /// </summary>
        /// <value>Le courriel.</value>
        public string Email { get { return m_Profile.Email; } }
    }
}
