// Stand-in for the host's Sitecore.Data.Items.ItemStatistics: who created and updated an item and when, read from its standard fields.
using System;

namespace Sitecore.Data.Items
{
    public class ItemStatistics
    {
        private readonly Item m_Item;

        public ItemStatistics(Item item)
        {
            m_Item = item;
        }

        public DateTime Created => DateUtil.IsoDateToDateTime(m_Item[FieldIDs.Created], DateTime.MinValue);
        public string CreatedBy => m_Item[FieldIDs.CreatedBy];
        public DateTime Updated => DateUtil.IsoDateToDateTime(m_Item[FieldIDs.Updated], DateTime.MinValue);
        public string UpdatedBy => m_Item[FieldIDs.UpdatedBy];
        public string Revision => m_Item[FieldIDs.Revision];
    }
}
