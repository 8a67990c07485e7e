/*
 * Wraps a Sitecore Account with its type, domain and domain name, administrator flag and name.
 */
using Sitecore.Security.Accounts;
using Aldevel.Framework.Security;

namespace Aldevel.Framework.Items
{
    public interface IAccount
    {
        Account Account { get; }
        AccountType AccountType { get; }
        IDomain Domain { get; }
        string DomainName { get; }
        bool IsAdministrator { get; }
        string Name { get; }
    }
}
