/*
 * Translates user, role, setup and connection events into calls on an expanded permissions
 * manager. Each On* method traces entry and exit, reads the first event argument through the event
 * manager and skips null values (or null and empty text for names). It then forwards the names
 * tagged with the user or role type string captured at construction. Single-entity update and
 * delete also clear the identity existence cache afterwards, while batch updates do not. Every
 * manager call goes through HandleExpandedPermissionsManagerCall, which logs any exception at
 * debug level and swallows it, so manager failures do not propagate to the event raiser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Events;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Security.Accounts;

namespace Aldevel.SearchProvider.Events
{
  public class ExpandedPermissionsEventHandler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IEventManager m_EventManager;
    private readonly IExpandedPermissionsManager m_ExpandedPermissionsManager;

    /// <summary>
    /// Type strings are read once from the security entity utilities and sent with every entity
    /// name. An empty value here makes IsEntityValid skip every entity of that kind.
    /// </summary>
    private readonly string m_RoleType;
    private readonly string m_UserType;

    public ExpandedPermissionsEventHandler()
      : this(new EventManagerWrapper(), new ExpandedPermissionsManager(), new SecurityEntityUtilities())
    {
    }

    /// <summary>
    /// Only the two type strings are taken from the utilities object; the object itself is not kept
    /// after construction.
    /// </summary>
    public ExpandedPermissionsEventHandler(IEventManager p_EventManager, IExpandedPermissionsManager p_ExpandedPermissionsManager, ISecurityEntityUtilities p_SecurityEntityUtilities)
    {
      Precondition.NotNull(p_EventManager, () => () => p_EventManager);
      Precondition.NotNull(p_ExpandedPermissionsManager, () => () => p_ExpandedPermissionsManager);
      Precondition.NotNull(p_SecurityEntityUtilities, () => () => p_SecurityEntityUtilities);

      m_EventManager = p_EventManager;
      m_ExpandedPermissionsManager = p_ExpandedPermissionsManager;

      m_RoleType = p_SecurityEntityUtilities.RoleEntityType.Type;
      m_UserType = p_SecurityEntityUtilities.UserEntityType.Type;
    }

    #region Events

    /// <summary>
    /// Setup completion triggers the initial-rebuild check on the manager.
    /// </summary>
    public void OnAfterSetupRequirements(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnAfterSetupRequirements");

      HandleEnsureInitialRebuild();

      s_Logger.TraceExiting("OnAfterSetupRequirements");
    }

    /// <summary>
    /// A change of cloud connection only resets the last rebuild date through the manager.
    /// </summary>
    public void OnCloudConnectionChanged(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnCloudConnectionChanged");

      HandleResetLastRebuildDate();
      
      s_Logger.TraceExiting("OnCloudConnectionChanged");
    }

    public void OnUserCreated(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnUserCreated");

      // User create and update events carry a MembershipUser as the first argument, and its
      // UserName is forwarded as a user entity.
      var user = m_EventManager.ExtractParameter<System.Web.Security.MembershipUser>(p_Args, 0);
      if (user != null)
      {
        HandleUpdateEntity(user.UserName, m_UserType);
      }

      s_Logger.TraceExiting("OnUserCreated");
    }

    public void OnUserUpdated(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnUserUpdated");

      var user = m_EventManager.ExtractParameter<System.Web.Security.MembershipUser>(p_Args, 0);
      if (user != null)
      {
        HandleUpdateEntity(user.UserName, m_UserType);
      }

      s_Logger.TraceExiting("OnUserUpdated");
    }

    /// <summary>
    /// Deletion events carry only the name string, so the check is for null or empty text rather
    /// than for a null object.
    /// </summary>
    public void OnUserDeleted(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnUserDeleted");

      var userName = m_EventManager.ExtractParameter<string>(p_Args, 0);
      if (!string.IsNullOrEmpty(userName))
      {
        HandleDeleteEntity(userName, m_UserType);
      }

      s_Logger.TraceExiting("OnUserDeleted");
    }

    public void OnRoleCreated(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnRoleCreated");

      var roleName = m_EventManager.ExtractParameter<string>(p_Args, 0);
      if (!string.IsNullOrEmpty(roleName))
      {
        HandleUpdateEntity(roleName, m_RoleType);
      }

      s_Logger.TraceExiting("OnRoleCreated");
    }

    public void OnRoleDeleted(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnRoleDeleted");

      var roleName = m_EventManager.ExtractParameter<string>(p_Args, 0);
      if (!string.IsNullOrEmpty(roleName))
      {
        HandleDeleteEntity(roleName, m_RoleType);
      }

      s_Logger.TraceExiting("OnRoleDeleted");
    }

    /// <summary>
    /// Each listed user is updated as a user entity; the role names in the event are not read.
    /// Example: args[0] = {"a", ""} builds two entities, and only "a" reaches UpdateEntity, while
    /// the empty name is skipped with a debug log.
    /// </summary>
    public void OnUsersAddedToRole(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnUsersAddedToRole");

      var userNames = m_EventManager.ExtractParameter<string[]>(p_Args, 0);
      if (userNames != null)
      {
        HandleUpdateEntities(userNames.Select(userName => new SecurityEntity(userName, m_UserType)));
      }

      s_Logger.TraceExiting("OnUsersAddedToRole");
    }

    /// <summary>
    /// Removal is handled the same way as addition: each listed user is updated, not deleted.
    /// </summary>
    public void OnUsersRemovedFromRole(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnUsersRemovedFromRole");

      var userNames = m_EventManager.ExtractParameter<string[]>(p_Args, 0);
      if (userNames != null)
      {
        HandleUpdateEntities(userNames.Select(userName => new SecurityEntity(userName, m_UserType)));
      }

      s_Logger.TraceExiting("OnUsersRemovedFromRole");
    }

    /// <summary>
    /// Role-in-role changes arrive as Role objects, and each role's Name is updated as a role
    /// entity.
    /// </summary>
    public void OnRolesAddedToRoles(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnRolesAddedToRoles");

      var roles = m_EventManager.ExtractParameter<IEnumerable<Role>>(p_Args, 0);
      if (roles != null)
      {
        HandleUpdateEntities(roles.Select(role => new SecurityEntity(role.Name, m_RoleType)));
      }

      s_Logger.TraceExiting("OnRolesAddedToRoles");
    }

    public void OnRolesRemovedFromRoles(object p_Sender, EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnRolesRemovedFromRoles");

      var roles = m_EventManager.ExtractParameter<IEnumerable<Role>>(p_Args, 0);
      if (roles != null)
      {
        HandleUpdateEntities(roles.Select(role => new SecurityEntity(role.Name, m_RoleType)));
      }

      s_Logger.TraceExiting("OnRolesRemovedFromRoles");
    }

    #endregion

    #region Event handlers actions

    /// <summary>
    /// The lambda discards the value returned by EnsureInitialRebuildAsync, so the try block only
    /// sees exceptions raised before that method returns.
    /// </summary>
    internal void HandleEnsureInitialRebuild()
    {
      HandleExpandedPermissionsManagerCall(() => m_ExpandedPermissionsManager.EnsureInitialRebuildAsync());
    }

    /// <summary>
    /// An invalid name or type skips both the delete and the cache clear. The cache clear still
    /// runs when the delete threw, because the helper swallows that failure.
    /// </summary>
    internal void HandleDeleteEntity(string p_EntityName, string p_EntityType)
    {
      if (IsEntityValid(p_EntityName, p_EntityType))
      {
        HandleExpandedPermissionsManagerCall(() => m_ExpandedPermissionsManager.DeleteEntity(p_EntityName, p_EntityType));

        ClearIdentityExistenceCache();
      }
    }

    internal void HandleResetLastRebuildDate()
    {
      HandleExpandedPermissionsManagerCall(() => m_ExpandedPermissionsManager.ResetLastRebuildDate());
    }
    
    /// <summary>
    /// Same order as delete: the update first, then the identity existence cache clear, and both
    /// are skipped for an invalid entity.
    /// </summary>
    internal void HandleUpdateEntity(string p_EntityName, string p_EntityType)
    {
      if (IsEntityValid(p_EntityName, p_EntityType))
      {
        HandleExpandedPermissionsManagerCall(() => m_ExpandedPermissionsManager.UpdateEntity(p_EntityName, p_EntityType));

        ClearIdentityExistenceCache();
      }
    }

    /// <summary>
    /// The sequence is lazy, so creating the SecurityEntity objects, filtering them and each
    /// UpdateEntity call all run inside one try block. An exception on one entity stops the
    /// remaining ones, and a null sequence is caught there too. Unlike HandleUpdateEntity, this
    /// path does not clear the identity existence cache.
    /// </summary>
    internal void HandleUpdateEntities(IEnumerable<SecurityEntity> p_Entities)
    {
      HandleExpandedPermissionsManagerCall(() => p_Entities.Where(entity => IsEntityValid(entity.Name, entity.Type)).ForEach(entity => m_ExpandedPermissionsManager.UpdateEntity(entity.Name, entity.Type)));      
    }

    #endregion

    #region Helper functions

    private void ClearIdentityExistenceCache()
    {
      HandleExpandedPermissionsManagerCall(() => m_ExpandedPermissionsManager.ClearIdentityExistenceCache());
    }

    /// <summary>
    /// Name and type must both be non-empty. Example: Name="x", Type="" returns false and writes a
    /// debug line.
    /// </summary>
    private bool IsEntityValid(string p_EntityName, string p_EntityType)
    {
      var isEntityValid = !(string.IsNullOrEmpty(p_EntityName) || string.IsNullOrEmpty(p_EntityType));
      if (!isEntityValid)
      {
        s_Logger.Debug("The entity is not valid and will be skipped. Name=\"{0}\", Type=\"{1}\".", p_EntityName, p_EntityType);
      }

      return isEntityValid;
    }

    /// <summary>
    /// Catches every exception type and records it only at debug level, passing the exception to
    /// the logger.
    /// </summary>
    private void HandleExpandedPermissionsManagerCall(Action p_Action)
    {
      try
      {
        p_Action();
      }
      catch (Exception e)
      {
        s_Logger.Debug("An error occurred while trying to execute the operation.", e);
      }
    }

    #endregion

    /// <summary>
    /// Name and type pair that lets batch entities go through the shared validity filter in
    /// HandleUpdateEntities.
    /// </summary>
    internal class SecurityEntity
    {
      public string Name { get; set; }
      public string Type { get; set; }

      public SecurityEntity(string p_Name, string p_Type)
      {
        Name = p_Name;
        Type = p_Type;
      }
    }
  }
}
