// Stand-in for the host's Sitecore.Data.Items.ItemAccess: the context user's rights on an item; the stand-in keeps no create rights, so every item takes children.
namespace Sitecore.Data.Items
{
    public class ItemAccess
    {
        public bool CanCreate() => true;
    }
}
