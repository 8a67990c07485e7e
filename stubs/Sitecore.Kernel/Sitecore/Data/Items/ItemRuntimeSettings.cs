// Stand-in for the host's Sitecore.Data.Items.ItemRuntimeSettings: runtime flags of an item (all items here are plain database items).
namespace Sitecore.Data.Items
{
    public class ItemRuntimeSettings
    {
        private readonly Item m_Item;

        public ItemRuntimeSettings(Item item)
        {
            m_Item = item;
        }

        public bool BrowseOnly => false;
        public bool ForceModified => false;
        public bool Invalid => false;
        public bool IsExternal => false;
        public bool IsVirtual => false;
        public bool Temporary => false;
        public Database OwnerDatabase => m_Item.Database;
        public Database TemplateDatabase => m_Item.Database;
    }
}
