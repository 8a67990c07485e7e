/*
 * Wraps another ISecurityEntityUtilities and remembers the user and role names it has confirmed to
 * exist, so repeated positive checks skip the underlying lookup. Only existence checks are cached.
 * Entity types, e-mail addresses, the logged-in user and the analytics-role test pass straight
 * through to the wrapped object.
 */
using Aldevel.Framework.CNL;
using System;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Security
{
  public class CachedSecurityEntityUtilities : ISecurityEntityUtilities
  {
    private readonly ISecurityEntityUtilities m_SecurityEntityUtilities;

    /// <summary>
    /// Only positive answers are stored and none are removed, so a name once confirmed stays
    /// reported as existing for the life of this instance. A missing name is looked up again on
    /// every call. The default string comparison applies, so names differing only by case are
    /// cached separately.
    /// </summary>
    private readonly HashSet<string> m_UserCache;

    private readonly HashSet<string> m_RoleCache;

    public SecurityEntityType UserEntityType => m_SecurityEntityUtilities.UserEntityType;

    public SecurityEntityType RoleEntityType => m_SecurityEntityUtilities.RoleEntityType;

    public CachedSecurityEntityUtilities()
      : this(new SecurityEntityUtilities())
    {
    }

    internal CachedSecurityEntityUtilities(ISecurityEntityUtilities p_SecurityEntityUtilities)
    {
      Precondition.NotNull(p_SecurityEntityUtilities, () => p_SecurityEntityUtilities);

      m_SecurityEntityUtilities = p_SecurityEntityUtilities;
      m_UserCache = new HashSet<string>();
      m_RoleCache = new HashSet<string>();
    }

    public bool UserExists(string p_Username)
    {
      if (m_UserCache.Contains(p_Username))
      {
        return true;
      }

      bool isUserCached = m_SecurityEntityUtilities.UserExists(p_Username);

      if (isUserCached)
      {
        m_UserCache.Add(p_Username);
      }

      return isUserCached;
    }

    public bool RoleExists(string p_RoleName)
    {
      if (m_RoleCache.Contains(p_RoleName))
      {
        return true;
      }

      bool isRoleCached = m_SecurityEntityUtilities.RoleExists(p_RoleName);

      if (isRoleCached)
      {
        m_RoleCache.Add(p_RoleName);
      }

      return isRoleCached;
    }

    /// <summary>
    /// The type string is compared case-sensitively with the wrapped object's Type values: with the
    /// default inner object that means 'User' or 'Group', and anything else throws
    /// ArgumentException.
    /// </summary>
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

      throw new ArgumentException(string.Format("The entity type {0} is invalid.", p_EntityType));
    }

    public IEnumerable<SecurityEntityType> GetEntityTypes()
    {
      return m_SecurityEntityUtilities.GetEntityTypes();
    }

    public string GetUserEmail(string p_Username)
    {
      return m_SecurityEntityUtilities.GetUserEmail(p_Username);
    }

    public string GetLoggedUserName()
    {
      return m_SecurityEntityUtilities.GetLoggedUserName();
    }

    public string GetLoggedUserEmail()
    {
      return m_SecurityEntityUtilities.GetLoggedUserEmail();
    }

    public bool IsSitecoreAnalyticsRole(string p_RoleName)
    {
      return m_SecurityEntityUtilities.IsSitecoreAnalyticsRole(p_RoleName);
    }
  }
}
