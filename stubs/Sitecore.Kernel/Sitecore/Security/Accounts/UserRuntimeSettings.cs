// Stand-in for the host's Sitecore.Security.Accounts.UserRuntimeSettings: run-time flags of a user.
namespace Sitecore.Security.Accounts
{
    public class UserRuntimeSettings
    {
        public bool IsVirtual { get; set; }

        public bool IsAdministrator { get; set; }
    }
}
