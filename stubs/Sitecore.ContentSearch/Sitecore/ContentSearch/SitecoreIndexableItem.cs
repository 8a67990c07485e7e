// Stand-in for the host's Sitecore.ContentSearch.SitecoreIndexableItem: an item as something an index crawls.
using Sitecore.Data.Items;

namespace Sitecore.ContentSearch
{
    public class SitecoreIndexableItem : IIndexable, IIndexableBuiltinFields
    {
        public SitecoreIndexableItem(Item item)
        {
            Item = item;
        }

        public Item Item { get; }

        public string AbsolutePath => Item.Paths.FullPath;

        public string FullPath => Item.Paths.FullPath;

        public static implicit operator SitecoreIndexableItem(Item item) => item == null ? null : new SitecoreIndexableItem(item);

        public static implicit operator Item(SitecoreIndexableItem indexable) => indexable?.Item;
    }
}
