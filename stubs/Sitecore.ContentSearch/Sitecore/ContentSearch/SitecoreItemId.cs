// Stand-in for the host's Sitecore.ContentSearch.SitecoreItemId: an item's id as an index knows it.
using Sitecore.Data;

namespace Sitecore.ContentSearch
{
    public class SitecoreItemId : IIndexableId
    {
        public SitecoreItemId(ID id)
        {
            Value = id;
        }

        public object Value { get; }

        public override string ToString() => Value.ToString();
    }
}
