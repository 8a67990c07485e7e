// Stand-in for the host's Sitecore.Data.Items.ItemPublishing: an item's publishing restrictions, read from its standard fields.
using System;

namespace Sitecore.Data.Items
{
    public class ItemPublishing
    {
        private readonly Item m_Item;

        public ItemPublishing(Item item)
        {
            m_Item = item;
        }

        public bool HideVersion => m_Item["__Hide version"] == "1";
        public bool NeverPublish => m_Item["__Never publish"] == "1";
        public DateTime PublishDate => DateUtil.IsoDateToDateTime(m_Item["__Publish"], DateTime.MinValue);
        public DateTime UnpublishDate => DateUtil.IsoDateToDateTime(m_Item["__Unpublish"], DateTime.MaxValue);
        public DateTime ValidFrom => DateUtil.IsoDateToDateTime(m_Item["__Valid from"], DateTime.MinValue);
        public DateTime ValidTo => DateUtil.IsoDateToDateTime(m_Item["__Valid to"], DateTime.MaxValue);
    }
}
