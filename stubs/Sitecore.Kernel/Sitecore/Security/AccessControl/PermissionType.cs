// Stand-in for the host's Sitecore.Security.AccessControl.PermissionType: whether an access rule grants access or inheritance.
namespace Sitecore.Security.AccessControl
{
    public enum PermissionType
    {
        None = 0,
        Access = 1,
        Inheritance = 2,
        Any = 3
    }
}
