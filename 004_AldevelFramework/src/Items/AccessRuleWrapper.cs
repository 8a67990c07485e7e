/*
 * Presents a Sitecore AccessRule through IAccessRule. Permission, propagation and security values
 * are passed straight through, while the right and the account are returned wrapped in this
 * framework's own adapters.
 */
using Aldevel.Framework.CNL;
using Sitecore.Security.AccessControl;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class AccessRuleWrapper : IAccessRule
   {
      private readonly AccessRule m_AccessRule;

      /// <summary>
      /// Each read builds a new AccessRightWrapper, so two reads give two distinct objects over the
      /// same underlying right.
      /// </summary>
      public IAccessRight AccessRight => new AccessRightWrapper(m_AccessRule.AccessRight);
      public PermissionType PermissionType => m_AccessRule.PermissionType;
      public PropagationType PropagationType => m_AccessRule.PropagationType;
      public SecurityPermission SecurityPermission => m_AccessRule.SecurityPermission;

      /// <summary>
      /// Like AccessRight, this creates a fresh AccountWrapper on every access and holds no cached
      /// wrapper.
      /// </summary>
      public IAccount Account => new AccountWrapper(m_AccessRule.Account);

      public AccessRuleWrapper(AccessRule p_AccessRule)
      {
         Precondition.NotNull(p_AccessRule, () => p_AccessRule);

         m_AccessRule = p_AccessRule;
      }
   }
}
