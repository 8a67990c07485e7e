/*
 * A Sitecore access rule view: the right, the account, and the rule's permission, propagation and
 * security permission settings.
 */
using Sitecore.Security.AccessControl;

namespace Aldevel.Framework.Items
{
    public interface IAccessRule
    {
        IAccessRight AccessRight { get; }
        IAccount Account { get; }
        PermissionType PermissionType { get; }
        PropagationType PropagationType { get; }
        SecurityPermission SecurityPermission { get; }
    }
}
