/*
 * Answers user and role questions from the Sitecore security accounts and ASP.NET Membership.
 * Existence checks go to User.Exists and Role.Exists, e-mail addresses come from the Membership
 * user, and a fixed set of role names identifies the analytics roles.
 */
using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using System.Collections.Generic;
using System.Web.Security;

namespace Aldevel.SearchProvider.Security
{
  public class SecurityEntityUtilities : ISecurityEntityUtilities
  {
    private static readonly HashSet<string> s_SitecoreAnalyticsRoles = new HashSet<string>
    {
      @"sitecore\Analytics Advanced Testing",
      @"sitecore\Analytics Content Profiling",
      @"sitecore\Analytics Maintaining",
      @"sitecore\Analytics Management Reporting",
      @"sitecore\Analytics Personalization",
      @"sitecore\Analytics Reporting",
      @"sitecore\Analytics Testing"
    };

    private static readonly SecurityEntityType s_UserType = new SecurityEntityType
    {
      Name = "User",
      Type = "User"
    };

    /// <summary>
    /// The role type's Type is 'Group', not its Name 'Role', so EntityExists must be given 'Group'
    /// for roles.
    /// </summary>
    private static readonly SecurityEntityType s_RoleType = new SecurityEntityType
    {
      Name = "Role",
      Type = "Group"
    };

    public SecurityEntityType UserEntityType { get; private set; }

    public SecurityEntityType RoleEntityType { get; private set; }

    public SecurityEntityUtilities()
    {
      UserEntityType = s_UserType;
      RoleEntityType = s_RoleType;
    }

    public bool UserExists(string p_Username)
    {
      return User.Exists(p_Username);
    }

    public bool RoleExists(string p_RoleName)
    {
      return Role.Exists(p_RoleName);
    }

    public bool EntityExists(string p_EntityName, string p_EntityType)
    {
      if (p_EntityType.Equals(UserEntityType.Type))
      {
        return UserExists(p_EntityName);
      }

      if (p_EntityType.Equals(RoleEntityType.Type))
      {
        return RoleExists(p_EntityName);
      }

      throw new System.ArgumentException(string.Format("The entity type {0} is invalid.", p_EntityType));
    }

    public IEnumerable<SecurityEntityType> GetEntityTypes()
    {
      // A new list is built on each call, holding the user type and then the role type.
      return new List<SecurityEntityType>
      {
        UserEntityType,
        RoleEntityType
      };
    }

    public string GetUserEmail(string p_Username)
    {
      var user = Membership.GetUser(p_Username);

      // Returns null when Membership finds no user with that name.
      return user?.Email;
    }
    
    public string GetLoggedUserName()
    {
      return Sitecore.Security.Accounts.User.Current.Name;
    }

    public string GetLoggedUserEmail()
    {
      // Looks up the e-mail address by the current Sitecore user's name.
      return GetUserEmail(Sitecore.Security.Accounts.User.Current.Name);
    }

    public bool IsSitecoreAnalyticsRole(string p_RoleName)
    {
      Precondition.NotEmpty(p_RoleName, () => p_RoleName);

      // The lookup is case-sensitive, so the name must match the listed spelling exactly,
      // including the sitecore domain prefix.
      return s_SitecoreAnalyticsRoles.Contains(p_RoleName);
    }
  }
}
