/*
 * Holds a content-search indexable. When it is a SitecoreIndexableItem, it also exposes that typed
 * view and a lazily built item wrapper over it. ItemWrapper's indexable constructor reads
 * SitecoreIndexableItem back from this object.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.ContentSearch;

    public class IndexableWrapper : IIndexableWrapper
    {
        private readonly IIndexable m_Indexable;
        private readonly SitecoreIndexableItem m_SitecoreIndexableItem;
        private IItem m_Item;

        public IIndexableBuiltinFields BuiltinFields
        {
            get
            {
                return m_SitecoreIndexableItem;
            }
        }

        public IIndexable Indexable
        {
            get
            {
                return m_Indexable;
            }
        }

        public IItem Item
        {
            get
            {
                // The wrapper is built once and cached. For an indexable of another type this
                // stays null and is checked again on each read.
                return m_Item ?? (m_Item = m_SitecoreIndexableItem != null
                    ? new ItemWrapper(this)
                    : null);
            }
        }

        public SitecoreIndexableItem SitecoreIndexableItem
        {
            get
            {
                return m_SitecoreIndexableItem;
            }
        }

        public IndexableWrapper(IIndexable p_Indexable)
        {
            Precondition.NotNull(p_Indexable, () => () => p_Indexable);
            m_Indexable = p_Indexable;
            // The as-cast leaves this null for indexables of other types, which also makes
            // BuiltinFields return null.
            m_SitecoreIndexableItem = m_Indexable as SitecoreIndexableItem;
        }
    }
}
