/*
 * Gives IAccount wrappers for the current Sitecore user or for a named account, and exposes roles
 * and users from the ASP.NET Roles and Membership providers. Account lookups trace entry and exit
 * through the class-wide logger and return null when Sitecore has no matching account. The role
 * and user listings are iterators, so the providers are queried only when enumeration begins.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Web.Security;
using Aldevel.Framework.CNL;
using Sitecore.Security.Accounts;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;

namespace Aldevel.Framework.Items
{
   public class AccountFactory : IAccountFactory
   {
      private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public IAccount CreateAccountFromCurrentUser()
      {
         s_Logger.TraceEntering();

         IAccount account = null;
         // With no current user the method returns null instead of a wrapper, so callers must
         // check the result.
         if (User.Current != null)
         {
            account = new AccountWrapper(User.Current);
         }

         s_Logger.TraceExiting();

         return account;
      }

      public IAccount FromName(string p_AccountName, AccountType p_AccountType)
      {
         s_Logger.TraceEntering();

         Precondition.NotEmpty(p_AccountName, () => p_AccountName);

         var sitecoreAccount = Account.FromName(p_AccountName, p_AccountType);
         // Account.FromName may find nothing; that case is passed on as null rather than as an
         // empty wrapper.
         var account = sitecoreAccount != null ? new AccountWrapper(sitecoreAccount) : null;

         s_Logger.TraceExiting();

         return account;
      }


      /// <summary>
      /// Deferred by yield: a caller that never enumerates never queries the Roles provider.
      /// </summary>
      public IEnumerable<string> GetAllRoles()
      {
         foreach (var role in Roles.GetAllRoles())
         {
            yield return role;
         }
      }

      public IEnumerable<MembershipUser> GetAllUsers(int p_PageIndex, int p_PageSize)
      {
         int totalRecords;
         // The page index is zero-based, as in ASP.NET Membership. The total record count is read
         // but discarded, so callers get one page and no total.
         var users = Membership.GetAllUsers(p_PageIndex, p_PageSize, out totalRecords);

         foreach (var user in users)
         {
            // MembershipUserCollection is non-generic, so each element is cast back to
            // MembershipUser.
            yield return (MembershipUser) user;
         }
      }
   }
}
