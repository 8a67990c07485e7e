/*
 * Splits a list of indexed read-access rules into two permission sets, one for user accounts and
 * one for role/group accounts, and then decides how anonymous visitors fare in each set.
 * GetPermissionSets creates both sets and fills them from the rules that match the requested
 * propagation and permission type. Only after that does it derive each set's anonymous state,
 * because that step inspects the identities already added. Rules whose account no longer exists
 * are dropped unless the settings ask to keep them. Names found missing are remembered in static
 * sets that are shared across every call.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Security
{
  public static class PermissionSetsBuilder
  {
    #region Public methods
    /// <summary>
    /// Entry point; the two out sets are always freshly created, so callers never see identities
    /// from an earlier call. The caches are only read through Get and are never filled here, so the
    /// caller owns their lifetime and contents.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal static void GetPermissionSets(IEnumerable<IndexableReadAccessRule> p_AccessRules,
      IndexablePropagationType p_PropagationType,
      IndexablePermissionType p_PermissionsType,
      IEnumerable<string> p_AnonymousUsersList,
      LazyCache<string, IdentityModel> p_UserCache,
      LazyCache<string, IdentityModel> p_GroupCache,
      LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache,
      LazyCache<string, bool> p_RoleExistenceCache,
      LazyCache<string, bool> p_UserExistenceCache,
      IAldevelSettings p_AldevelSettings,
      out PermissionSet p_UsersPermissionSet,
      out PermissionSet p_RolesPermissionSet)
    {
      s_Logger.TraceEntering("GetPermissionSets");
      s_Logger.Debug("p_PropagationType == " + p_PropagationType);
      s_Logger.Debug("p_PermissionsType == " + p_PermissionsType);
      Precondition.NotNull(p_AccessRules, () => () => p_AccessRules);
      Precondition.NotNull(p_PropagationType, () => () => p_PropagationType);
      Precondition.NotNull(p_PermissionsType, () => () => p_PermissionsType);
      Precondition.NotNull(p_AnonymousUsersList, () => () => p_AnonymousUsersList);
      Precondition.NotNull(p_UserCache, () => () => p_UserCache);
      Precondition.NotNull(p_GroupCache, () => () => p_GroupCache);
      Precondition.NotNull(p_RolesForUserCache, () => () => p_RolesForUserCache);
      Precondition.NotNull(p_RoleExistenceCache, () => () => p_RoleExistenceCache); 
      Precondition.NotNull(p_UserExistenceCache, () => () => p_UserExistenceCache);
      Precondition.NotNull(p_AldevelSettings, () => () => p_AldevelSettings);

      // The names are fixed constants, so every user set and every role set produced here carries
      // the same name.
      p_UsersPermissionSet = new PermissionSet
        {
          Name = USER_SET_NAME
        };

      p_RolesPermissionSet = new PermissionSet
        {
          Name = ROLE_SET_NAME
        };

      // Order matters: both anonymous steps read AllowedIdentities and DeniedIdentities, so they
      // would find nothing if run before the sets are filled.
      BuildPermissionSets(p_AccessRules, p_PropagationType, p_PermissionsType, p_UserCache, p_GroupCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings, p_UsersPermissionSet, p_RolesPermissionSet);
      // The role set and the user set get their anonymous state independently; neither step reads
      // the other set.
      SetAnonymousUserInRolesPermissionSet(p_AnonymousUsersList, p_RolesForUserCache, p_RolesPermissionSet);
      SetAnonymousUserInUsersPermissionSet(p_AnonymousUsersList, p_UsersPermissionSet);

      s_Logger.TraceExiting("GetPermissionSets");
    }
    #endregion Public methods

    #region Private and internal methods

    /// <summary>
    /// Walks every rule once, in input order, and adds each accepted rule's identity to exactly one
    /// list of exactly one set. A name with several matching rules can end up in both the allowed
    /// and denied lists.
    /// </summary>
    private static void BuildPermissionSets(IEnumerable<IndexableReadAccessRule> p_AccessRules, IndexablePropagationType p_PropagationType, IndexablePermissionType p_PermissionType, LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, IAldevelSettings p_AldevelSettings, PermissionSet p_UsersPermissionSet, PermissionSet p_RolesPermissionSet)
    {
      foreach (var rule in p_AccessRules)
      {
        s_Logger.Debug("Examining rule with Account name '{0}', PropagationType '{1}', PermissionType '{2}' and SecurityPermission '{3}'.", rule.Account.Name, rule.PropagationType, rule.PermissionType, rule.SecurityPermission);
        if (MustTakeRuleIntoAccount(rule, p_PropagationType, p_PermissionType))
        {
          // IsAccountMissing runs first even when preservation is on, so missing names are still
          // recorded and warned about. With preservation on, the rule is always kept; with it off,
          // a missing account's rule is skipped.
          if (!IsAccountMissing(rule.Account, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings.IndexingPreserveMissingPermissionsOnDocument) || p_AldevelSettings.IndexingPreserveMissingPermissionsOnDocument)
          {
            // The rule is allowed when it has allowed access or has allowed inheritance. It is denied otherwise.
            var isAllowed = IsPermissionAllowedOrDenied(rule);

            s_Logger.Debug("Creating '{0}' permission for '{1}' '{2}'.", isAllowed ? "allowed" : "denied", rule.Account.Type == IndexableAccountType.User ? "user" : "group", rule.Account.Name);

            var cache = GetCacheForRuleType(p_UserCache, p_GroupCache, rule);
            var permissionSet = GetPermissionSetForRuleType(p_UsersPermissionSet, p_RolesPermissionSet, rule);
            // The identity model comes from the user or group cache chosen above, keyed by the raw
            // account name.
            var identity = cache.Get(rule.Account.Name);

            if (isAllowed)
            {
              permissionSet.AllowedIdentities.Add(identity);
            }
            else
            {
              permissionSet.DeniedIdentities.Add(identity);
            }
          }
          else
          {
            s_Logger.Debug("Security rule with Account name '{0}' skipped since it is missing from Sitecore.", rule.Account.Name);
          }
        }
      }
    }

    /// <summary>
    /// Any account type other than User goes to the role set, so groups and roles share it.
    /// </summary>
    private static PermissionSet GetPermissionSetForRuleType(PermissionSet p_UsersPermissionSet, PermissionSet p_RolesPermissionSet, IndexableReadAccessRule rule)
    {
      return rule.Account.Type != IndexableAccountType.User ? p_RolesPermissionSet : p_UsersPermissionSet;
    }

    /// <summary>
    /// Mirrors GetPermissionSetForRuleType: non-user accounts resolve through the group cache.
    /// </summary>
    private static LazyCache<string, IdentityModel> GetCacheForRuleType(LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, IndexableReadAccessRule rule)
    {
      return rule.Account.Type != IndexableAccountType.User ? p_GroupCache : p_UserCache;
    }

    /// <summary>
    /// Only AllowAccess and AllowInheritance count as allowed; every other value, such as a deny,
    /// returns false.
    /// </summary>
    private static bool IsPermissionAllowedOrDenied(IndexableReadAccessRule rule)
    {
      return rule.SecurityPermission == IndexableSecurityPermission.AllowAccess || rule.SecurityPermission == IndexableSecurityPermission.AllowInheritance;
    }

    /// <summary>
    /// Anonymous visitors reach a document through the roles they belong to or through an Everyone
    /// role. This method merges both signals into the role set's anonymous state.
    /// </summary>
    private static void SetAnonymousUserInRolesPermissionSet(IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache, PermissionSet p_RolesPermissionSet)
    {
      // Find everyone in denied and allowed.
      bool everyoneInDenied = IsMemberDeniedInPermissionsSet(p_RolesPermissionSet, "Everyone") || IsMemberDeniedInPermissionsSet(p_RolesPermissionSet, "extranet\\everyone");
      bool everyoneInAllowed = IsMemberAllowedInPermissionsSet(p_RolesPermissionSet, "Everyone") || IsMemberAllowedInPermissionsSet(p_RolesPermissionSet, "extranet\\everyone");

      // Find the roles of the anonymous user and check if the anonymous not in all the allowed and denied lists.
      ICollection<IRole> roles = new List<IRole>();
      // Collects the roles of every anonymous user into one list; duplicates are kept, and an
      // empty anonymous list leaves only the Everyone checks in effect.
      p_AnonymousUsersList.ForEach(user => p_RolesForUserCache.Get(user).ForEach(roles.Add));
      bool isAnonymousExplicitlyAllowed = IsAnonymousExplicitlyAllowedInRolesPermissionSet(p_RolesPermissionSet, roles);
      bool isAnonymousExplicitlyDenied = IsAnonymousExplicitlyDeniedInRolesPermissionSet(p_RolesPermissionSet, roles);

      // Find the state of anonymous user.
      SetAnonymousUserStateInPermissionSet(p_RolesPermissionSet, isAnonymousExplicitlyAllowed || everyoneInAllowed, isAnonymousExplicitlyDenied || everyoneInDenied);

      s_Logger.Debug("Role anonymous access is {0}.", p_RolesPermissionSet.AnonymousUserState);
    }

    /// <summary>
    /// For users, only an explicit entry for one of the anonymous account names counts; there is no
    /// Everyone equivalent here.
    /// </summary>
    private static void SetAnonymousUserInUsersPermissionSet(IEnumerable<string> p_AnonymousUsersList, PermissionSet p_UsersPermissionSet)
    {
      // Find the anonymous user in all the allowed and denied lists.
      bool isExplicitlyAllowed = p_UsersPermissionSet.AllowedIdentities.Any(member => p_AnonymousUsersList.Contains(member.Identity, System.StringComparer.OrdinalIgnoreCase));
      bool isExplicitlyDenied = p_UsersPermissionSet.DeniedIdentities.Any(member => p_AnonymousUsersList.Contains(member.Identity, System.StringComparer.OrdinalIgnoreCase));

      // Find the state of anonymous user.
      SetAnonymousUserStateInPermissionSet(p_UsersPermissionSet, isExplicitlyAllowed, isExplicitlyDenied);

      s_Logger.Debug("User anonymous access is {0}.", p_UsersPermissionSet.AnonymousUserState);
    }

    /// <summary>
    /// Check if a security rule is in access list of one role.<br />
    /// A rule is in the Access List if it's propagation type set to "entity only" or all.<br />
    /// The permission on the rule must be the same as "p_PermissionType" and the security permission must be "Allow Access" or "Deny Access".
    /// </summary>
    /// <param name="p_Rule">the actual rule to examine</param>
    /// <param name="p_PropagationType">the entity's propagation type of the list we are building</param>
    /// <param name="p_PermissionType">the entity's permission type of the list we are building</param>
    /// <returns>true if this rule must be added in the permission of the entity/op tuple.</returns>
    private static bool MustTakeRuleIntoAccount(IndexableReadAccessRule p_Rule, IndexablePropagationType p_PropagationType, IndexablePermissionType p_PermissionType)
    {
      //Make sure the rule is bound to this specific aspect of sitecore analysed or to a all of them simultaneously
      if (p_Rule.PropagationType != p_PropagationType && p_Rule.PropagationType != IndexablePropagationType.Any) return false;

      //Identify if the rule is applicable Read, Write, Delete, Create, Rename or ChangeAccess
      if (p_Rule.PermissionType != p_PermissionType) return false;

      //The rule is allowed when it has allowed access or has allowed inheritance. It is denied when it has denied access.
      return (p_Rule.SecurityPermission != IndexableSecurityPermission.InheritBit);
    }

    /// <summary>
    /// Case-insensitive identity match against the allowed list of the given set.
    /// </summary>
    private static bool IsMemberAllowedInPermissionsSet(PermissionSet p_PermissionSet, string p_MemberName)
    {
      return p_PermissionSet.AllowedIdentities.Any(member => StringUtilities.EqualsIgnoreCase(member.Identity, p_MemberName));
    }

    /// <summary>
    /// Same test against the denied list.
    /// </summary>
    private static bool IsMemberDeniedInPermissionsSet(PermissionSet p_PermissionSet, string p_MemberName)
    {
      return p_PermissionSet.DeniedIdentities.Any(member => StringUtilities.EqualsIgnoreCase(member.Identity, p_MemberName));
    }

    /// <summary>
    /// True when any allowed identity has the same name, ignoring case, as any role of the
    /// anonymous users.
    /// </summary>
    private static bool IsAnonymousExplicitlyAllowedInRolesPermissionSet(PermissionSet p_PermissionSet, ICollection<IRole> p_AnonymousRoles)
    {
      return p_PermissionSet.AllowedIdentities.Any(member => p_AnonymousRoles.Any(role => role.Name.EqualsIgnoreCase(member.Identity)));
    }

    private static bool IsAnonymousExplicitlyDeniedInRolesPermissionSet(PermissionSet p_PermissionSet, ICollection<IRole> p_AnonymousRoles)
    {
      return p_PermissionSet.DeniedIdentities.Any(member => p_AnonymousRoles.Any(role => role.Name.EqualsIgnoreCase(member.Identity)));
    }

    /// <summary>
    /// Denial wins over allowance. When neither flag is set, the state is not written, so the set
    /// keeps whatever AnonymousUserState it was created with.
    /// </summary>
    private static void SetAnonymousUserStateInPermissionSet(PermissionSet p_PermissionSet, bool p_IsExplicitlyAllowed, bool p_IsExplicitlyDenied)
    {
      if (p_IsExplicitlyDenied)
      {
        p_PermissionSet.AnonymousUserState = AnonymousUserState.Denied;
      }
      else if (p_IsExplicitlyAllowed)
      {
        p_PermissionSet.AnonymousUserState = AnonymousUserState.Allowed;
      }
    }

    /// <summary>
    /// Role accounts are checked against the role existence cache; every other account type is
    /// checked as a user.
    /// </summary>
    private static bool IsAccountMissing(IndexableAccount p_Account, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, bool p_PreserveMissingPermissions)
    {
      return p_Account.Type != IndexableAccountType.Role ? IsUserMissing(p_Account.Name, p_UserExistenceCache, p_PreserveMissingPermissions) : IsRoleMissing(p_Account, p_RoleExistenceCache, p_PreserveMissingPermissions);
    }

    private static bool IsRoleMissing(IndexableAccount p_Account, LazyCache<string, bool> p_RoleExistenceCache, bool p_PreserveMissingPermissions)
    {
      // A name recorded as missing earlier is reported missing without consulting the cache again,
      // for the lifetime of the static set.
      if (s_MissingRoles.Contains(p_Account.Name))
      {
        return true;
      }

      // Everyone accounts, flagged by IsEveryone or named "__Everyone" in any case, are never
      // treated as missing and never trigger a cache lookup.
      bool missing = !p_Account.IsEveryone && !p_Account.Name.EqualsIgnoreCase("__Everyone") && !p_RoleExistenceCache.Get(p_Account.Name);

      if (missing)
      {
        // The warning is logged only once per name, since later calls return early at the check
        // above.
        s_MissingRoles.Add(p_Account.Name);

        if (p_PreserveMissingPermissions)
        {
          s_Logger.Warn("The role '{0}' does not exist and is used to set permissions on one or more of your documents. Some documents might be inaccessible.",  p_Account.Name);
        }
      }

      return missing;
    }

    private static bool IsUserMissing(string p_UserName, LazyCache<string, bool> p_UserExistenceCache, bool p_PreserveMissingPermissions)
    {
      // Same early return as for roles; the shared set uses the default, case-sensitive comparer,
      // so "Bob" and "bob" are tracked separately.
      if (s_MissingUsers.Contains(p_UserName))
      {
        return true;
      }

      // There is no Everyone exemption for users: every name not found by the existence cache is
      // treated as missing.
      bool missing = !p_UserExistenceCache.Get(p_UserName);

      if (missing)
      {
        s_MissingUsers.Add(p_UserName);

        if (p_PreserveMissingPermissions)
        {
          s_Logger.Warn("The user '{0}' does not exist and is used to set permissions on one or more of your documents. Some documents might be inaccessible.",  p_UserName);
        }
      }

      return missing;
    }

    #endregion Private and internal methods

    private const string USER_SET_NAME = "User Set";
    private const string ROLE_SET_NAME = "Role Set";
    /// <summary>
    /// The logger is tied to this class, because the current method during static initialisation is
    /// declared on PermissionSetsBuilder.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Static and shared by every call, and never cleared in this class, so a role once found
    /// missing stays missing for the rest of the process.
    /// </summary>
    private static readonly HashSet<string> s_MissingRoles = new HashSet<string>();
    /// <summary>
    /// Same behaviour as s_MissingRoles, applied to user names.
    /// </summary>
    private static readonly HashSet<string> s_MissingUsers = new HashSet<string>();
  }
}
