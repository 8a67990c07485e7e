/*
 * Gives a read-only view of a Sitecore layout item. Control, display name, file path and name pass
 * straight through, and the layout ID is turned into a string.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data.Items;

    public class ItemLayoutWrapper : IItemLayout
    {
        private readonly LayoutItem m_Layout;

        public string Control
        {
            get
            {
                return m_Layout.Control;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_Layout.DisplayName;
            }
        }

        public string FilePath
        {
            get
            {
                return m_Layout.FilePath;
            }
        }

        public string Id
        {
            get
            {
                // Uses the Sitecore ID's own string form, not the raw Guid formatting that
                // ItemWrapper.TemplateID uses.
                return m_Layout.ID.ToString();
            }
        }

        public string Name
        {
            get
            {
                return m_Layout.Name;
            }
        }

        public ItemLayoutWrapper(LayoutItem p_Layout)
        {
            Precondition.NotNull(p_Layout, () => () => p_Layout);
            m_Layout = p_Layout;
        }
    }
}
