// Stand-in for the host's Sitecore.Security.Accounts.AccountType: the kind of a security account.
namespace Sitecore.Security.Accounts
{
    public enum AccountType
    {
        Unknown,
        User,
        Role
    }
}
