// Stand-in for the host's Sitecore.Data.Items.ItemHelp: the help texts of an item, read from its standard fields.
namespace Sitecore.Data.Items
{
    public class ItemHelp
    {
        private readonly Item m_Item;

        public ItemHelp(Item item)
        {
            m_Item = item;
        }

        public string Link => m_Item["__Help link"];
        public string Text => m_Item["__Long description"];
        public string ToolTip => m_Item["__Short description"];
    }
}
