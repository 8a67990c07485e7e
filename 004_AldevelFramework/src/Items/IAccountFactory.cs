/*
 * Declares how accounts are obtained: from the current user, or by name and account type, along
 * with listing all roles and listing users page by page.
 */
using System.Collections.Generic;
using System.Web.Security;
using Sitecore.Security.Accounts;

namespace Aldevel.Framework.Items
{
  public interface IAccountFactory
  {
    IAccount CreateAccountFromCurrentUser();

    IAccount FromName( string p_AccountName, AccountType p_AccountType );

    IEnumerable<string> GetAllRoles();

    IEnumerable<MembershipUser> GetAllUsers( int p_PageIndex, int p_PageSize );
  }
}
