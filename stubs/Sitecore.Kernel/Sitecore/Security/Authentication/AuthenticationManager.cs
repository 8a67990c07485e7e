// Stand-in for the host's Sitecore.Security.Authentication.AuthenticationManager: checks a user's password against the domains' config and keeps the logged-in user (in the session and the forms-authentication cookie when there is one).
using System.Web;
using System.Web.Security;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;

namespace Sitecore.Security.Authentication
{
    public static class AuthenticationManager
    {
        private const string SESSION_KEY = "Sitecore.ActiveUser";
        private static string s_ActiveUserName;

        public static bool Login(string userName, string password)
        {
            var user = DomainManager.FindUser(userName);
            if (user == null || user.Password != password) {
                return false;
            }
            var session = HttpContext.Current != null ? HttpContext.Current.Session : null;
            if (session != null) {
                session[SESSION_KEY] = user.Name;
                // The request's user from then on (the plug-in's REST endpoint reads it, and passes its cookie on).
                FormsAuthentication.SetAuthCookie(user.Name, false);
            } else {
                s_ActiveUserName = user.Name;
            }
            return true;
        }

        public static User GetActiveUser()
        {
            var session = HttpContext.Current != null ? HttpContext.Current.Session : null;
            var userName = session != null ? session[SESSION_KEY] as string : s_ActiveUserName;
            return userName != null ? User.FromName(userName, true) : User.FromName("extranet\\Anonymous", false);
        }
    }
}
