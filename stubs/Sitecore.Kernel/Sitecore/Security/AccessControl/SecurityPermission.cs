// Stand-in for the host's Sitecore.Security.AccessControl.SecurityPermission: allow or deny of an access rule.
namespace Sitecore.Security.AccessControl
{
    public enum SecurityPermission
    {
        NotSet = 0,
        AllowAccess = 1,
        DenyAccess = 2,
        AllowInheritance = 3,
        DenyInheritance = 4
    }
}
