// Stand-in for the host's Sitecore.Data.Items.LayoutItem: a layout definition item; "Path" names its file.
namespace Sitecore.Data.Items
{
    public class LayoutItem
    {
        public LayoutItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;

        public string DisplayName => InnerItem.DisplayName;

        public string FilePath => InnerItem["Path"];

        public string Control => InnerItem["Control"];

        public static explicit operator LayoutItem(Item item) => item == null ? null : new LayoutItem(item);
    }
}
