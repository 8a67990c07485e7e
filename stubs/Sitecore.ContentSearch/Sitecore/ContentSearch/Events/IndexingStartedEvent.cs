// Stand-in for the host's Sitecore.ContentSearch.Events.IndexingStartedEvent: the queued remote event that an index's indexing has started.
namespace Sitecore.ContentSearch.Events
{
    public class IndexingStartedEvent
    {
        public string IndexName { get; set; }

        public bool FullRebuild { get; set; }
    }
}
