// Stand-in for the host's Sitecore.Security.AccessControl.PropagationType: whether an access rule applies to the item, its descendants or both.
namespace Sitecore.Security.AccessControl
{
    public enum PropagationType
    {
        Unknown = 0,
        Descendants = 1,
        Entity = 2,
        Any = 3
    }
}
