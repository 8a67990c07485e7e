/*
 * Builds an item's security model from its access-rule hierarchy, an optional owner name and the
 * anonymous users list, using caches for identity, role and existence lookups. GetPermissions
 * drives the steps: each hierarchy entry yields user, role and denied-inheritance levels through
 * the permission sets builder, and the owner level follows. An anonymous pass then flags levels
 * whose sets all allow anonymous users, and the administrator level is finally placed first. Level
 * and set names carry an Item or Parent prefix so a built model can be read in debug output. A
 * separate helper checks a user against a fixed admin role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Manages the permissions for users
    /// </summary>
    public static class SecurityUtilities
    {
        /// <summary>
        /// Logger typed to this class, used for trace entry and exit and for debug messages about
        /// each level added.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
 
        /// <summary>
        /// Names given to the built levels and sets. The access-rule levels later receive an Item
        /// or Parent prefix, while the administrator and owner names stay as they are.
        /// </summary>
        private const string ADMIN_LEVEL_NAME = "Administrator Level";
        private const string ADMIN_SET_NAME = "Administrator Set";
        private const string INHERITANCE_LEVEL_NAME = "Denied Inheritance Level";
        private const string INHERITANCE_SET_NAME = "Denied Inheritance Set";
        private const string OWNER_LEVEL_NAME = "Owner Level";
        private const string OWNER_SET_NAME = "Owner Set";
        private const string ROLE_LEVEL_NAME = "Role Level";
        private const string USER_LEVEL_NAME = "User Level";

        /// <summary>
        /// Resulting level order: administrator, then the user, role and denied inheritance levels
        /// of each hierarchy entry, then the owner level when an owner name is given. Access-rule
        /// levels without any set are left out.
        /// </summary>
        internal static SecurityModel GetPermissions(AccessRulesHierarchy p_AccessRules,
                                                    string p_OwnerName,
                                                    IEnumerable<string> p_AnonymousUsersList,
                                                    LazyCache<string, IdentityModel> p_UserCache,
                                                    LazyCache<string, IdentityModel> p_GroupCache,
                                                    LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache,
                                                    LazyCache<string, bool> p_RoleExistenceCache,
                                                    LazyCache<string, bool> p_UserExistenceCache,
                                                    Framework.IAldevelSettings p_AldevelSettings)
        {
            s_Logger.TraceEntering("GetPermissions");
            // All arguments except the owner name must be non-null; the owner name may be null or
            // empty.
            Precondition.NotNull(p_AccessRules, () => p_AccessRules);
            Precondition.NotNull(p_AnonymousUsersList, () => p_AnonymousUsersList);
            Precondition.NotNull(p_UserCache, () => p_UserCache);
            Precondition.NotNull(p_GroupCache, () => p_GroupCache);
            Precondition.NotNull(p_RolesForUserCache, () => p_RolesForUserCache);
            Precondition.NotNull(p_RoleExistenceCache, () => p_RoleExistenceCache);
            Precondition.NotNull(p_UserExistenceCache, () => p_UserExistenceCache);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            var securityModel = new SecurityModel();

            // Built first but inserted only after the anonymous pass, so its set is never touched
            // by EnsureAnonymousIsProperlySet and it always ends up at index 0.
            var administratorLevel = GetAdministratorLevel(p_GroupCache);

            AddPermissionsFromItem(p_AccessRules, p_AnonymousUsersList, p_UserCache, p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings, securityModel);

            // A null or empty owner name skips the owner level altogether.
            if (!string.IsNullOrEmpty(p_OwnerName))
            {
                AddOwnerLevel(securityModel, p_OwnerName, p_AnonymousUsersList, p_UserCache);
            }
            else if (s_Logger.IsDebugEnabled)
                s_Logger.Debug("No owner was found, skipping this level");

            // Must run after the access-rule and owner levels are added, because it inspects every
            // level present to decide whether any set denies anonymous users.
            EnsureAnonymousIsProperlySet(securityModel);

            securityModel.InsertAtStart(administratorLevel);

            s_Logger.TraceExiting("GetPermissions");

            return securityModel;
        }

        /// <summary>
        /// Gets a Aldevel PermissionLevel for the Administrators.
        /// </summary>
        private static PermissionLevel GetAdministratorLevel(LazyCache<string, IdentityModel> p_GroupCache)
        {
            s_Logger.Debug("Adding the Administrator level.");
            var permissionLevel = new PermissionLevel
            {
                Name = ADMIN_LEVEL_NAME
            };
            var administratorSet = new PermissionSet
            {
                Name = ADMIN_SET_NAME
            };

            // Looks up the administrators group identity through the group cache with a fixed key.
            // The resulting set allows that one identity and leaves the anonymous state Undefined.
            var administratorGroupName = p_GroupCache["aldevel_SitecoreAdministrators"];
            administratorSet.AllowedIdentities.Add(administratorGroupName);

            permissionLevel.AddPermissionSet(administratorSet);
            return permissionLevel;
        }

        /// <summary>
        /// Goes through every element of accessRules and adds them to the SecurityModel. 
        /// </summary>
        private static void AddPermissionsFromItem(AccessRulesHierarchy p_AccessRules, IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, Framework.IAldevelSettings p_AldevelSettings, SecurityModel p_SecurityModel)
        {
            s_Logger.Debug("Getting the levels from the access rules.");
            foreach (var level in GetPermissionLevelsFromAccessRules(p_AccessRules, p_AnonymousUsersList, p_UserCache,
                                                                 p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings))
            {
                // Only levels holding at least one permission set enter the model.
                if (level.PermissionSets.Any())
                {
                    s_Logger.Debug("Got a level with SerializablePermissionsSet from these AccessRules, adding it.");
                    p_SecurityModel.AddPermissionLevel(level);
                }
            }
        }

        /// <summary>
        /// Adds the owner level.
        /// </summary>
        private static void AddOwnerLevel(SecurityModel p_SecurityModel, string p_OwnerName, IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IdentityModel> p_UserCache)
        {
            s_Logger.Debug("Adding the Owner level with name : " + p_OwnerName);

            // The owner identity is resolved through the user cache by the raw owner name.
            var ownerIdentity = p_UserCache[p_OwnerName];

            var ownerSet = new PermissionSet
            {
                Name = OWNER_SET_NAME
            };

            ownerSet.AllowedIdentities.Add(ownerIdentity);

            // Ordinal case-insensitive match, so an owner listed as anonymous in any letter case
            // marks the owner set Allowed, which lets the anonymous pass flag it.
            if (p_AnonymousUsersList.Contains(p_OwnerName, StringComparer.OrdinalIgnoreCase))
            {
                ownerSet.AnonymousUserState = AnonymousUserState.Allowed;
            }

            var ownerLevel = new PermissionLevel
            {
                Name = OWNER_LEVEL_NAME
            };

            ownerLevel.AddPermissionSet(ownerSet);
            p_SecurityModel.AddPermissionLevel(ownerLevel);
        }

        /// <summary>
        /// Makes sure anonymous is properly set in the permission sets.
        /// </summary>
        private static void EnsureAnonymousIsProperlySet(SecurityModel p_AldevelSecurityModel)
        {
            // A single set anywhere with AnonymousUserState Denied cancels the whole pass.
            // Otherwise each level whose sets are all Allowed gets AllowAnonymous set on every one
            // of its sets, and levels mixing Allowed and Undefined stay unchanged. Example: owner
            // level Allowed, user level Undefined, no Denied set, so only the owner set is
            // flagged.
            if (!p_AldevelSecurityModel.PermissionLevels.Any(level => level.HasAnonymousDeniedSet()))
            {
                p_AldevelSecurityModel.PermissionLevels
                    .Where(level => level.HasAnonymousAllowedForAllSets())
                    .ForEach(level => level.PermissionSets.ForEach(set => set.AllowAnonymous = true)
                    );
            }
        }

        /// <summary>
        /// Gets the level from access rules.
        /// </summary>
        /// <param name="p_AccessRules">The access rules.</param>
        private static IEnumerable<PermissionLevel> GetPermissionLevelsFromAccessRules(AccessRulesHierarchy p_AccessRules, IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, Framework.IAldevelSettings p_AldevelSettings)
        {
            s_Logger.TraceEntering("GetPermissionLevelsFromAccessRules");
            var permissionLevels = new List<PermissionLevel>();

            // isFirstLevel marks the first hierarchy entry as the item itself. currentLevel counts
            // entries from 0, so the second entry is labelled Parent : 1 and the third Parent : 2.
            var isFirstLevel = true;
            var currentLevel = 0;
            // Entries are processed in the hierarchy's enumeration order, which fixes the order of
            // their levels in the model.
            foreach (SplitAccessRules rules in p_AccessRules)
            {
                var levels = GetPermissionLevelsFromSplitAccessRules(rules, isFirstLevel, p_AnonymousUsersList, p_UserCache,
                                                                 p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings, currentLevel);
                isFirstLevel = false;
                currentLevel++;

                foreach (var level in levels)
                {
                    if (level.PermissionSets.Any())
                    {
                        s_Logger.Debug("Got a level with PermissionSets from these SplitAccessRules, adding it.");
                        permissionLevels.Add(level);
                    }
                }

            }
            s_Logger.TraceExiting("GetPermissionLevelsFromAccessRules");
            return permissionLevels;
        }

        /// <summary>
        /// Gets the permission levels from rule chunk.
        /// </summary>
        /// <param name="p_Rules">The chunk.</param>
        /// <param name="p_ParentNumber">Depth of the Parent in the tree</param>
        private static IEnumerable<PermissionLevel> GetPermissionLevelsFromSplitAccessRules(SplitAccessRules p_Rules, bool p_IsFirstLevel, IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, Framework.IAldevelSettings p_AldevelSettings, Int32 p_ParentNumber)
        {
            s_Logger.TraceEntering("GetPermissionLevelsFromSplitAccessRules");
            Precondition.NotNull(p_Rules, () => p_Rules);

            var levels = new List<PermissionLevel>();
            // The first entry is read with Item propagation and later ones with Parent
            // propagation.
            var propagationType = p_IsFirstLevel ? IndexablePropagationType.Item : IndexablePropagationType.Parent;
            // The else branch is the whole concatenation, since + binds tighter than ?:. Example:
            // p_ParentNumber 2 gives the level name "Parent : 2 User Level".
            var levelNamePrefix = p_IsFirstLevel ? "Item : " : "Parent : " + p_ParentNumber + " ";
            foreach (var level in GetPermissionLevelsForAccessRules(p_Rules, propagationType, p_AnonymousUsersList, p_UserCache,
                                                                    p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings))
            {
                level.Name = levelNamePrefix + level.Name;
                if (level.PermissionSets.Any())
                {
                    // Only the first set is renamed, because each level built by
                    // GetPermissionLevelsForAccessRules holds exactly one set.
                    level.PermissionSets.First().Name = levelNamePrefix + level.PermissionSets.First().Name;

                    s_Logger.Debug("Adding a level for the Access Rules");
                    levels.Add(level);
                }
            }

            // The denied inheritance level is always returned, possibly empty. It joins the list
            // only when it has a set, and then comes after the user and role levels of the same
            // entry.
            var rulesLevel = GetPermissionLevelForInheritanceRules(p_Rules, propagationType, p_AnonymousUsersList, p_UserCache,
                                                                   p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings);

            // The level name always receives the prefix, even when the level is then discarded for
            // having no sets.
            rulesLevel.Name = levelNamePrefix + rulesLevel.Name;
            if (rulesLevel.PermissionSets.Any())
            {
                rulesLevel.PermissionSets.First().Name = levelNamePrefix + rulesLevel.PermissionSets.First().Name;
                s_Logger.Debug("Got a PermissionsSet for the denied inheritance level. Adding it to the levels.");
                levels.Add(rulesLevel);
            }
            s_Logger.TraceExiting("GetPermissionLevelsFromSplitAccessRules");
            return levels;
        }

        private static IEnumerable<PermissionLevel> GetPermissionLevelsForAccessRules(SplitAccessRules p_Rules, IndexablePropagationType p_PropagationType, IEnumerable<string> p_AnonymousUsersList, LazyCache<string,IdentityModel> p_UserCache, LazyCache<string,IdentityModel> p_GroupCache, LazyCache<string,IEnumerable<IRole>> p_RolesForUserCache, LazyCache<string,bool> p_RoleExistenceCache, LazyCache<string,bool> p_UserExistenceCache, Framework.IAldevelSettings p_AldevelSettings)
        {
            s_Logger.TraceEntering("GetPermissionLevelsForAccessRules");
            var permissionLevels = new List<PermissionLevel>();
            PermissionSet userSet;
            PermissionSet roleSet;

            // Splits the entry's access rules into a user set and a role set through the builder,
            // marked as Access permissions with the given propagation type.
            PermissionSetsBuilder.GetPermissionSets(p_Rules.AccessRules, p_PropagationType, IndexablePermissionType.Access, p_AnonymousUsersList,
                                                    p_UserCache, p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache,
                                                    p_UserExistenceCache, p_AldevelSettings, out userSet, out roleSet);
            

            // A user set with no identities still becomes a level when AllowAnonymous is on, since
            // HasMembers ignores that flag; the role set needs identities.
            if (userSet.HasMembers || userSet.AllowAnonymous)
            {
                s_Logger.Debug("Got a user PermissionsSet with members, creating a level for it.");
                var level = new PermissionLevel();
                level.AddPermissionSet(userSet);
                level.Name = USER_LEVEL_NAME;
                permissionLevels.Add(level);
            }

            if (roleSet.HasMembers)
            {
                s_Logger.Debug("Got a role PermissionsSet with members, creating a level for it.");
                var level = new PermissionLevel();
                level.AddPermissionSet(roleSet);
                level.Name = ROLE_LEVEL_NAME;
                permissionLevels.Add(level);
            }
            s_Logger.TraceExiting("GetPermissionLevelsForAccessRules");
            return permissionLevels;
        }

        private static PermissionLevel GetPermissionLevelForInheritanceRules(SplitAccessRules p_Rules, IndexablePropagationType p_PropagationType, IEnumerable<string> p_AnonymousUsersList, LazyCache<string, IdentityModel> p_UserCache, LazyCache<string, IdentityModel> p_GroupCache, LazyCache<string, IEnumerable<IRole>> p_RolesForUserCache, LazyCache<string, bool> p_RoleExistenceCache, LazyCache<string, bool> p_UserExistenceCache, Framework.IAldevelSettings p_AldevelSettings)
        {
            s_Logger.TraceEntering("GetPermissionLevelForInheritanceRules");
            var permissionLevel = new PermissionLevel { Name = INHERITANCE_LEVEL_NAME };
            PermissionSet userSet;
            PermissionSet roleSet;

            // Same builder call, but over the inheritance rules and marked as Inheritance
            // permissions.
            PermissionSetsBuilder.GetPermissionSets(p_Rules.InheritanceRules, p_PropagationType, IndexablePermissionType.Inheritance, p_AnonymousUsersList, p_UserCache, p_GroupCache, p_RolesForUserCache, p_RoleExistenceCache, p_UserExistenceCache, p_AldevelSettings, out userSet, out roleSet);

            var permissionSet = new PermissionSet
            {
                Name = INHERITANCE_SET_NAME
            };

            // Only denied identities are carried over, user ones first and role ones after;
            // allowed identities from either set are dropped.
            foreach (var identity in userSet.DeniedIdentities)
            {
                permissionSet.DeniedIdentities.Add(identity);
            }
            foreach (var identity in roleSet.DeniedIdentities)
            {
                permissionSet.DeniedIdentities.Add(identity);
            }

            // Denied on either side makes the merged set Denied; otherwise it stays Undefined.
            if (userSet.AnonymousUserState == AnonymousUserState.Denied || roleSet.AnonymousUserState == AnonymousUserState.Denied)
            {
                permissionSet.AnonymousUserState = AnonymousUserState.Denied;
            }

            // HasMembers counts identities only, so a set that carries just the Denied anonymous
            // state without any denied identity is not added.
            if (permissionSet.HasMembers)
            {
                s_Logger.Debug("The denied inheritance PermissionSets has members, Adding it to the level.");
                permissionLevel.AddPermissionSet(permissionSet);
            }
            s_Logger.TraceExiting("GetPermissionLevelForInheritanceRules");
            return permissionLevel;
        }

        /// <summary>
        /// Checks membership in one fixed role name through IUser.IsInRole; the rules hierarchy and
        /// caches play no part. The doubled backslash in the literal is a C# escape for a single
        /// backslash.
        /// </summary>
        public static bool IsUserInAldevelAdminRole(IUser p_User)
        {
            Precondition.NotNull(p_User, () => p_User);

            return p_User.IsInRole("sitecore\\Aldevel Admin");
        }
    }
}
