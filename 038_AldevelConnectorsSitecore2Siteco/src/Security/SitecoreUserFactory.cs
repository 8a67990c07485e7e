/*
 * Copies a Sitecore User into a SitecoreUser. Users without a domain map to null, and role
 * expansion in SecurityUtils drops those results.
 */
using Sitecore.Security.Accounts;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public static class SitecoreUserFactory
    {
        internal static SitecoreUser FromUser(User p_User)
        {
            SitecoreAssert.NotNull(p_User);

            SitecoreUser sitecoreUser = null;

            // Skip system users.
            if (p_User != null && p_User.Domain != null)
            {
                sitecoreUser = new SitecoreUser(
                    p_User.IsAdministrator, p_User.Description, p_User.DisplayName, p_User.Domain.Name, p_User.LocalName,
                    p_User.Name
                    );
            }

            return sitecoreUser;
        }
    }
}
