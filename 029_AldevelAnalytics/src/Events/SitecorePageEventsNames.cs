/*
 * Fixed Sitecore page-event names for a search and for a search that found no hits.
 */
namespace Aldevel.Analytics.Events
{
    public static class SitecorePageEventsNames
    {
        public const string NO_SEARCH_HITS_FOUND_EVENT_NAME = "No Search Hits Found";
        public const string SEARCH_EVENT_NAME = "Search";
    }
}
