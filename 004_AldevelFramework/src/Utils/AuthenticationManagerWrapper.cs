/*
 * Exposes Sitecore's AuthenticationManager and the ASP.NET membership provider through
 * IAuthenticationManager, wrapping the active user in UserWrapper.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Sitecore.Security.Authentication;

namespace Aldevel.Framework.Utils
{
    public class AuthenticationManagerWrapper : IAuthenticationManager
    {
        public IUser GetActiveUser()
        {
            return new UserWrapper(AuthenticationManager.GetActiveUser());
        }

        public bool Login(string p_Username, string p_Password)
        {
            Precondition.NotEmpty(p_Username, () => p_Username);
            Precondition.NotEmpty(p_Password, () => p_Password);

            // Passes Sitecore's result through; false means the login was refused.
            return AuthenticationManager.Login(p_Username, p_Password);
        }

        public bool ValidateCredentials(string p_Username, string p_Password)
        {
            Precondition.NotEmpty(p_Username, () => p_Username);
            Precondition.NotEmpty(p_Password, () => p_Password);

            // Checks the credentials against the configured membership provider only, without
            // logging the user in.
            return System.Web.Security.Membership.ValidateUser(p_Username, p_Password);
        }
    }
}
