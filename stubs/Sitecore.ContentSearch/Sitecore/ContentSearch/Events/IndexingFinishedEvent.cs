// Stand-in for the host's Sitecore.ContentSearch.Events.IndexingFinishedEvent: the queued remote event that an index's indexing has finished.
namespace Sitecore.ContentSearch.Events
{
    public class IndexingFinishedEvent
    {
        public string IndexName { get; set; }

        public bool FullRebuild { get; set; }
    }
}
