/*
 * Converts Sitecore user and role accounts into IndexableAccount values and resolves the
 * creator-owner role to a concrete user for a given item. Users carry administrator and
 * domain-anonymous flags, roles carry the everyone flag, and both keep the domain name.
 * GetAccountAccordingToItem replaces the creator-owner role with the user named in the item's
 * CreatedBy statistic, falling back to UpdatedBy, and returns every other account unchanged.
 */
using System.Reflection;
using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.Security.Accounts;

namespace Aldevel.SearchProvider.Documents
{
  public class IndexableAccountFactory : IIndexableAccountFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public IndexableAccount CreateAccountFromSitecoreAccount(IAccount p_Account)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);
      Precondition.NotNull(p_Account, () => p_Account);

      IndexableAccount account = null;
      // A null domain becomes an empty string, so any account built below has a non-null domain
      // name.
      string domain = p_Account.Domain == null ? "" : p_Account.Domain.Name;

      if (p_Account.AccountType == AccountType.User)
      {
        var user = p_Account.Account as User;
        // True only when the account name equals the domain's anonymous user name exactly, using
        // ordinal, case-sensitive Equals.
        bool isDomainAnonymous = p_Account.Domain != null && p_Account.Domain.AnonymousUserName.Equals(p_Account.Name);

        account = new IndexableAccount(domain, p_Account.Name,
                                                     new IndexableAccount.AccountUserInfo
                                                       {
                                                         IsAdministrator = user.IsAdministrator,
                                                         IsDomainAnonymous = isDomainAnonymous
                                                       });
      }
      else if (p_Account.AccountType == AccountType.Role)
      {
        var sitecoreRole = (Role)p_Account.Account;
        var roleInfo = new IndexableAccount.AccountRoleInfo(sitecoreRole.IsEveryone);
        account = new IndexableAccount(domain, sitecoreRole.Name, roleInfo);
      }
      else
      {
        // For any other account type, the method returns null.
        s_Logger.Warn("Cannot create indexable account, the provided Sitecore account is of an unknown type.");
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
      return account;
    }

    public IAccount GetAccountAccordingToItem(IAccount p_Account, IItemSecurity p_Item)
    {
      s_Logger.TraceEntering(MethodBase.GetCurrentMethod().Name);

      Precondition.NotNull(p_Account, () => p_Account);
      Precondition.NotNull(p_Item, () => p_Item);

      IAccount resolvedAccount = p_Account;

      // Only the creator-owner role is resolved, and only when statistics exist; if CreatedBy and
      // UpdatedBy are both empty, the role itself is returned.
      if (RolesInRolesManager.IsCreatorOwnerRole(p_Account.Name) && p_Item.Statistics != null)
      {
        if (!string.IsNullOrEmpty(p_Item.Statistics.CreatedBy))
        {
          resolvedAccount =
            new AccountWrapper(Sitecore.Security.Accounts.Account.FromName(p_Item.Statistics.CreatedBy,
                                                                           AccountType.User));
        }
        else if (!string.IsNullOrEmpty(p_Item.Statistics.UpdatedBy))
        {
          resolvedAccount =
            new AccountWrapper(Sitecore.Security.Accounts.Account.FromName(p_Item.Statistics.UpdatedBy,
                                                                           AccountType.User));
        }
      }

      s_Logger.TraceExiting(MethodBase.GetCurrentMethod().Name);
      return resolvedAccount;
    }
  }
}
