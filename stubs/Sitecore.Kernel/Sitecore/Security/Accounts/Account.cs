// Stand-in for the host's Sitecore.Security.Accounts.Account: a named user or role of a domain ("domain\name").
namespace Sitecore.Security.Accounts
{
    public abstract class Account
    {
        protected Account(string name, AccountType accountType)
        {
            Name = name ?? string.Empty;
            AccountType = accountType;
        }

        public string Name { get; private set; }

        public AccountType AccountType { get; private set; }

        public string DisplayName => Name;

        public string Description { get; set; } = string.Empty;

        public string LocalName
        {
            get { return Name.Substring(Name.IndexOf('\\') + 1); }
        }

        public Domains.Domain Domain
        {
            get { return Domains.DomainManager.GetDomain(GetDomainName()); }
        }

        public string GetDomainName()
        {
            return Domains.Domain.ExtractDomainName(Name);
        }

        public static Account FromName(string name, AccountType accountType)
        {
            return accountType == AccountType.Role ? (Account)Role.FromName(name) : User.FromName(name, true);
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Account;
            return other != null && other.AccountType == AccountType && string.Equals(other.Name, Name, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name.ToLowerInvariant().GetHashCode();
        }

        public static bool operator ==(Account left, Account right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Account left, Account right)
        {
            return !(left == right);
        }
    }
}
