// Stand-in for the host's Sitecore.Data.Items.BranchItem: a branch, an item whose children are copied under a new item.
namespace Sitecore.Data.Items
{
    public class BranchItem
    {
        public BranchItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public static explicit operator BranchItem(Item item) => item == null ? null : new BranchItem(item);
    }
}
