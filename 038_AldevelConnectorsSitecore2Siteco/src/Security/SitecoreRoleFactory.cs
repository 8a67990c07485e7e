/*
 * Builds a SitecoreRole from a Sitecore Role by copying its everyone flag, description, display
 * name, domain name, local name and full name.
 */
using Sitecore.Security.Accounts;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public static class SitecoreRoleFactory
    {
        internal static SitecoreRole FromRole(Role p_Role)
        {
            // Checked first because each argument below dereferences p_Role.
            SitecoreAssert.NotNull(p_Role);

            return new SitecoreRole(p_Role.IsEveryone, p_Role.Description, p_Role.DisplayName,
                                    p_Role.Domain.Name, p_Role.LocalName, p_Role.Name
                );
        }
    }
}
