/*
 * Answers questions about security entities: whether a user, role or typed entity exists, which
 * entity types exist, a user's email, and the logged-in user's name and email.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Security
{
  public interface ISecurityEntityUtilities
  {
    SecurityEntityType UserEntityType { get; }

    SecurityEntityType RoleEntityType { get; }

    bool EntityExists(string p_EntityName, string p_EntityType);

    bool UserExists(string p_UserName);

    bool RoleExists(string p_RoleName);

    IEnumerable<SecurityEntityType> GetEntityTypes();

    string GetUserEmail(string p_Username);

    string GetLoggedUserName();

    string GetLoggedUserEmail();

    /// <summary>
    /// Tells whether a role name is a Sitecore analytics role.
    /// </summary>
    bool IsSitecoreAnalyticsRole(string p_RoleName);
  }
}
