/*
 * Wraps an account type string and classifies it, ignoring case, as a group or a user by comparing
 * it with the constants in SecurityProviderConstants. ToSitecoreAccountType converts that
 * classification to a Sitecore AccountType.
 */
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Security.Accounts;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  public class SecurityProviderAccountType
  {
    private readonly string m_AccountType;

    public bool IsGroup
    {
      get { return m_AccountType.EqualsIgnoreCase(SecurityProviderConstants.GROUP_ENTITY_TYPE); }
    }

    public bool IsUser
    {
      get { return m_AccountType.EqualsIgnoreCase(SecurityProviderConstants.USER_ENTITY_TYPE); }
    }

    public SecurityProviderAccountType(string p_AccountType)
    {
      Precondition.NotEmpty(p_AccountType, () => p_AccountType);

      m_AccountType = p_AccountType;
    }

    public static AccountType ToSitecoreAccountType(string p_AccountType)
    {
      SecurityProviderAccountType accountType = new SecurityProviderAccountType(p_AccountType);

      // For example, "user" maps to AccountType.User, "Group" maps to Role, and any other
      // non-empty string maps to Unknown.
      return accountType.IsUser ? AccountType.User : (accountType.IsGroup ? AccountType.Role : AccountType.Unknown);
    }
  }
}
