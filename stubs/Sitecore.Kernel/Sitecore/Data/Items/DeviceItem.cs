// Stand-in for the host's Sitecore.Data.Items.DeviceItem: an item that defines a device.
namespace Sitecore.Data.Items
{
    public class DeviceItem
    {
        public DeviceItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; private set; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;
    }
}
