/*
 * Keeps a set of user and role event entry points that no longer do any work. Every On* event
 * method and every Handle* action ignores its arguments and only calls LogDisabledEventHandler.
 * That helper writes a warning once, saying the handler can be removed from configuration, and
 * then a debug message on every call. The constructors accept a security cache updater and an
 * event manager but store nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Events;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;

namespace Aldevel.SearchProvider.Events
{
  [Obsolete("The EntityEventHandler has been disabled since it is no longer required to update the security cache after pushing a security identity.")]
  public class EntityEventHandler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Static flag, shared by all instances, that is set on the first call to
    /// LogDisabledEventHandler and never cleared, so later calls skip the warning.
    /// </summary>
    private static bool s_DisabledEventWarningLogged;

    public EntityEventHandler()
      : this(new SecurityCacheUpdaterWrapper(), new EventManagerWrapper())
    {
    }

    /// <summary>
    /// Both arguments are ignored and not null-checked. The parameterless constructor still builds
    /// default instances, which are not kept.
    /// </summary>
    public EntityEventHandler(ISecurityCacheUpdater p_SecurityCacheUpdater, IEventManager p_EventManager)
    {
    }

    #region Event handlers

    /// <summary>
    /// The event methods keep the sender and arguments signature used for event subscription, but
    /// none of them reads either argument.
    /// </summary>
    public void OnUserCreated(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnUserUpdated(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnUserDeleted(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnRoleCreated(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnRoleDeleted(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnUsersAddedToRole(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnUsersRemovedFromRole(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnRolesAddedToRoles(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    public void OnRolesRemovedFromRoles(object p_Sender, EventArgs p_Args)
    {
      LogDisabledEventHandler();
    }

    #endregion

    #region Event handlers actions

    /// <summary>
    /// The action methods keep their typed parameters but ignore them, and each one only logs.
    /// </summary>
    public void HandleUserCreated(string p_UserName)
    {
      LogDisabledEventHandler();
    }

    public void HandleUserUpdated(string p_UserName)
    {
      LogDisabledEventHandler();
    }

    public void HandleUserDeleted(string p_UserName)
    {
      LogDisabledEventHandler();
    }

    public void HandleRoleCreated(string p_RoleName)
    {
      LogDisabledEventHandler();
    }

    public void HandleRoleDeleted(string p_RoleName)
    {
      LogDisabledEventHandler();
    }

    public void HandleUsersAddedToRole(string[] p_UserNames)
    {
      LogDisabledEventHandler();
    }

    public void HandleUsersRemovedFromRole(string[] p_UserNames)
    {
      LogDisabledEventHandler();
    }

    public void HandleRolesAddedToRoles(IEnumerable<string> p_RoleNames)
    {
      LogDisabledEventHandler();
    }

    public void HandleRolesRemovedFromRoles(IEnumerable<string> p_RoleNames)
    {
      LogDisabledEventHandler();
    }

    /// <summary>
    /// These internal overloads take both user and role names and, like the public ones, only log.
    /// </summary>
    internal void HandleUsersAddedToRole(IEnumerable<string> p_UserNames, IEnumerable<string> p_RoleNames)
    {
      LogDisabledEventHandler();
    }

    internal void HandleUsersRemovedFromRole(IEnumerable<string> p_UserNames, IEnumerable<string> p_RoleNames)
    {
      LogDisabledEventHandler();
    }

    /// <summary>
    /// The flag is checked and set before writing, so Warn is emitted on the first call only. Debug
    /// is written on every call, including the first.
    /// </summary>
    private static void LogDisabledEventHandler()
    {
      if (!s_DisabledEventWarningLogged)
      {
        s_DisabledEventWarningLogged = true;
        s_Logger.Warn("The EntityEventHandler has been disabled since it is no longer required to update the security cache after pushing a security identity. Therefore, you can remove it from your configuration files.");
      }

      s_Logger.Debug("The EntityEventHandler has been disabled since it is no longer required to update the security cache after pushing a security identity.");
    }

    #endregion
  }
}
