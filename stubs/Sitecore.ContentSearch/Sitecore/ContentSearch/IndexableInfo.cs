// Stand-in for the host's Sitecore.ContentSearch.IndexableInfo: an indexable to update, with the time of its change.
namespace Sitecore.ContentSearch
{
    public class IndexableInfo
    {
        public IndexableInfo(IIndexableUniqueId indexableUniqueId, long timestamp)
        {
            IndexableUniqueId = indexableUniqueId;
            Timestamp = timestamp;
        }

        public IIndexableUniqueId IndexableUniqueId { get; }

        public long Timestamp { get; }

        public bool IsSharedFieldChanged { get; set; }

        public bool IsUnversionedFieldChanged { get; set; }

        public bool IsItemMoved { get; set; }

        public bool IsVersionAdded { get; set; }

        public System.Guid OldParentId { get; set; }
    }
}
