// Stand-in for the host's Sitecore.Data.Items.ItemEditing: edit mode of an item; EndEdit raises "item:saved", RejectChanges restores the values.
namespace Sitecore.Data.Items
{
    public class ItemEditing
    {
        private readonly Item m_Item;

        public ItemEditing(Item item)
        {
            m_Item = item;
        }

        public void BeginEdit() => m_Item.BeginEdit();

        public bool EndEdit() => m_Item.EndEdit();

        public void RejectChanges() => m_Item.RejectChanges();
    }
}
