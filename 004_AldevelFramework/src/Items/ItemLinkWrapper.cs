/*
 * Exposes the source side of a Sitecore item link: the item that holds the link and the field it
 * sits in.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data;
    using Sitecore.Links;

    public class ItemLinkWrapper : IItemLink
    {
        private readonly ItemLink m_ItemLink;
        public ID ItemId
        {
            get
            {
                // ItemId is the link's source item, not its target.
                return m_ItemLink.SourceItemID;
            }
        }

        public ID SourceFieldID
        {
            get
            {
                return m_ItemLink.SourceFieldID;
            }
        }

        public ItemLinkWrapper(ItemLink p_ItemLink)
        {
            Precondition.NotNull(p_ItemLink, () => () => p_ItemLink);
            m_ItemLink = p_ItemLink;
        }
    }
}
