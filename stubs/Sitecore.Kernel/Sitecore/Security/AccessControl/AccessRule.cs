// Stand-in for the host's Sitecore.Security.AccessControl.AccessRule: one allow/deny rule of an account on an item.
using Sitecore.Security.Accounts;

namespace Sitecore.Security.AccessControl
{
    public class AccessRule
    {
        public AccessRule(Account account, AccessRight accessRight, PropagationType propagationType, SecurityPermission securityPermission)
        {
            Account = account;
            AccessRight = accessRight;
            PropagationType = propagationType;
            SecurityPermission = securityPermission;
        }

        public Account Account { get; }

        public AccessRight AccessRight { get; }

        public PropagationType PropagationType { get; }

        public SecurityPermission SecurityPermission { get; }

        public PermissionType PermissionType => SecurityPermission == SecurityPermission.AllowInheritance || SecurityPermission == SecurityPermission.DenyInheritance
            ? PermissionType.Inheritance
            : PermissionType.Access;

        public static AccessRule Create(Account account, AccessRight accessRight, PropagationType propagationType, SecurityPermission securityPermission)
        {
            return new AccessRule(account, accessRight, propagationType, securityPermission);
        }
    }
}
