/*
 * Analytics event for opening or viewing one result, with its URIs, source, query uid and position
 * in the list; an unset DocumentPosition reads as 0.
 */
namespace Aldevel.Analytics.Events
{
    public class DocumentViewEvent : AnalyticsEvent
    {
        public string SearchQueryUid { get; set; }
        public string Title { get; set; }
        public string DocumentClickUri { get; set; }
        public string DocumentUri { get; set; }
        public string DocumentUriHash { get; set; }
		public string ViewMethod { get; set; }
        public string CollectionName { get; set; }
        public string SourceName { get; set; }

        public int DocumentPosition { get; set; }
    }
}
