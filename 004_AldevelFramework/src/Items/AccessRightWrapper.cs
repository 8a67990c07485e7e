/*
 * Adapts a Sitecore AccessRight to IAccessRight. It answers two questions about the wrapped right:
 * whether it is the item-read right and whether it is a wildcard right.
 */
using Aldevel.Framework.CNL;
using Sitecore.Security.AccessControl;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class AccessRightWrapper : IAccessRight
   {
      private readonly AccessRight m_AccessRight;

      public AccessRightWrapper(AccessRight p_AccessRight)
      {
         // The wrapped right comes in through Precondition.NotNull, so both query methods expect a
         // non-null field.
         Precondition.NotNull(p_AccessRight, () => p_AccessRight);

         m_AccessRight = p_AccessRight;
      }

      public bool IsItemRead()
      {
         // Uses the == operator of AccessRight against the static AccessRight.ItemRead value.
         return m_AccessRight == AccessRight.ItemRead;
      }

      public bool IsWildcard()
      {
         return m_AccessRight.IsWildcard;
      }
   }
}
