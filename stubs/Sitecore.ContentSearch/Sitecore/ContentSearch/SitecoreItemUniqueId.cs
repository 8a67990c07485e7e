// Stand-in for the host's Sitecore.ContentSearch.SitecoreItemUniqueId: an item version's unique id (its ItemUri) as an index knows it.
using Sitecore.Data;

namespace Sitecore.ContentSearch
{
    public class SitecoreItemUniqueId : IIndexableUniqueId
    {
        public SitecoreItemUniqueId(ItemUri uri)
        {
            Value = uri;
        }

        public object Value { get; }

        // The item's ID, shared by all its languages and versions.
        public IIndexableId GroupId => new SitecoreItemId(((ItemUri) Value).ItemID);

        public override string ToString() => Value.ToString();
    }
}
