// Stand-in for the host's Sitecore.Data.Items.ItemAppearance: how the editor shows an item, read from its standard fields.
namespace Sitecore.Data.Items
{
    public class ItemAppearance
    {
        private readonly Item m_Item;

        public ItemAppearance(Item item)
        {
            m_Item = item;
        }

        public string DisplayName => m_Item.DisplayName;
        public bool Hidden => m_Item["__Hidden"] == "1";
        public bool ReadOnly => m_Item["__Read Only"] == "1";
        public string Icon => m_Item["__Icon"];
        public string LongDescription => m_Item["__Long description"];
        public string ShortDescription => m_Item["__Short description"];
        public string Ribbon => m_Item["__Ribbon"];
        public string Skin => m_Item["__Skin"];
        public string Style => m_Item["__Style"];
        public string Thumbnail => m_Item["__Thumbnail"];
        public int Sortorder => int.TryParse(m_Item[FieldIDs.Sortorder], out var value) ? value : 0;
    }
}
