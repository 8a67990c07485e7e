/*
 * Wraps a Sitecore Account as IAccount. It exposes the raw account, its type, name and domain, and
 * an administrator flag that only user accounts can set. Domain access is null-tolerant: a missing
 * domain gives a null IDomain and an empty domain name.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Sitecore.Security.Accounts;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class AccountWrapper : IAccount
   {
      private readonly Account m_Account;

      public Account Account => m_Account;
      public AccountType AccountType => m_Account.AccountType;

      /// <summary>
      /// Builds a new DomainWrapper on each read instead of caching one.
      /// </summary>
      public IDomain Domain
      {
         get
         {
            if (m_Account.Domain == null)
            {
               return null;
            }
            return new DomainWrapper(m_Account.Domain);
         }
      }

      public string DomainName
      {
         get
         {
            // This reads Domain up to twice, creating up to two wrappers. An account without a
            // domain yields "" instead of null.
            if (Domain == null)
            {
               return "";
            }
            return Domain.Name;
         }
      }

      /// <summary>
      /// Only a User can be an administrator; a role or any other Account subtype always gives
      /// false.
      /// </summary>
      public bool IsAdministrator => (Account is User) && (Account as User).IsAdministrator;

      public string Name => m_Account.Name;

      public AccountWrapper(Account p_Account)
      {
         Precondition.NotNull(p_Account, () => p_Account);
         m_Account = p_Account;
      }
   }
}
