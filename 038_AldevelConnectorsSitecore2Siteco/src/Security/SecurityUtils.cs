/*
 * Collects the Sitecore users of a named role, including users reached through nested roles, while
 * running as the account given by the supplied credentials. GetUsersInRole resolves the role and
 * picks a source of users. For the Everyone role the source is every domain or the role's own
 * domain; otherwise it is the nested-role expansion. Each source goes to HandleRoleUsers, which
 * converts the users and appends them to a single shared list. One threshold caps that list across
 * all sources, and going past it aborts with ROLE_TOO_MANY_USERS instead of returning a partial
 * list.
 */
using System.Collections.Generic;
using System.Configuration.Provider;

using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;
using Sitecore.SecurityModel;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public static class SecurityUtils
    {
        /// <summary>
        /// Get all the users in Sitecore belonging to a role. This method will also expand nested roles.
        /// </summary>
        ///<exception cref="SitecoreWebServiceException">Gets exceptions with error codes ErrorCodes.ROLE_TOO_MANY_USERS and ErrorCodes.EXPANDING_ROLE_ERROR.</exception>
        public static List<SitecoreUser> GetUsersInRole(string p_RoleName, int p_MaxUsersThreshold, SitecoreCredentials p_Credentials)
        {
            SitecoreAssert.NotEmpty(p_RoleName);
            // The threshold must be positive; it is the largest number of users that may be
            // returned.
            SitecoreAssert.Check(p_MaxUsersThreshold > 0);

            List<SitecoreUser> result = new List<SitecoreUser>();

            // All lookups run while switched to the credentials' user, and the using block ends
            // that switch even when an exception is thrown.
            using (new SitecoreLogin(p_Credentials))
            {
                Role role = Role.FromName(p_RoleName);
                // An unknown role name gives INVALID_ROLE_NAME instead of an empty list.
                if (role == null)
                {
                    throw new SitecoreWebServiceException(
                        ErrorCodes.INVALID_ROLE_NAME,
                        string.Format("Error getting role. \"{0}\" is not a valid role name.", p_RoleName)
                        );
                }

                // The "Everyone" role doesn't expand correctly with GetUsersInRole, so it has to be handled
                // specifically.
                if (role.IsEveryone)
                {
                    // Get all the users for the default domain. If there is no domain set in the role
                    // we get all the users in ALL domains.
                    if (role.Domain == null)
                    {
                        // All domains share one result list and one threshold. With a threshold of
                        // 100 and two domains of 60 users each, the exception is thrown at the
                        // 41st user of the second domain.
                        foreach (string domainName in DomainManager.GetDomainNames())
                        {
                            Domain domain = DomainManager.GetDomain(domainName);
                            HandleRoleUsers(domain.GetUsers(), result, p_RoleName, p_MaxUsersThreshold);
                        }
                    }
                    else
                    {
                        HandleRoleUsers(role.Domain.GetUsers(), result, p_RoleName, p_MaxUsersThreshold);
                    }
                }
                else
                {
                    try
                    {
                        // Passing true includes users reached through nested roles. A
                        // ProviderException during expansion is reported as EXPANDING_ROLE_ERROR.
                        HandleRoleUsers(RolesInRolesManager.GetUsersInRole(role, true), result, p_RoleName, p_MaxUsersThreshold);
                    }
                    catch (ProviderException)
                    {
                        throw new SitecoreWebServiceException(
                            ErrorCodes.EXPANDING_ROLE_ERROR,
                            string.Format("There was an error expanding role \"{0}\".", p_RoleName)
                            );
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts each user and appends the result to p_Result, enforcing the threshold against
        /// the list's running count.
        /// </summary>
        private static void HandleRoleUsers(IEnumerable<User> p_Users, List<SitecoreUser> p_Result, string p_RoleName, int p_MaxUsersThreshold)
        {
            SitecoreAssert.NotNull(p_Users);
            SitecoreAssert.NotNull(p_Result);
            SitecoreAssert.NotEmpty(p_RoleName);
            SitecoreAssert.Check(p_MaxUsersThreshold > 0);

            foreach (User user in p_Users)
            {
                // The check runs before each user is added, so exactly the threshold is allowed.
                // With a threshold of 2, two users are returned, and a third user throws.
                if (p_Result.Count >= p_MaxUsersThreshold)
                {
                    throw new SitecoreWebServiceException(
                        ErrorCodes.ROLE_TOO_MANY_USERS,
                        string.Format("Role \"{0}\" has too many users (more than {1})", p_RoleName, p_MaxUsersThreshold)
                        );
                }
                SitecoreUser sitecoreUser = SitecoreUserFactory.FromUser(user);
                // The factory returns null for users without a domain; these are not added and do
                // not count toward the threshold.
                if (sitecoreUser != null)
                {
                    p_Result.Add(sitecoreUser);
                }
            }
        }
    }
}
