/*
 * Identifies one search result by URI and URI hash, as listed in SearchEvent.Results.
 */
namespace Aldevel.Analytics.Events
{
    public class AnalyticsResult
    {
        public string DocumentUri { get; set; }
        public string DocumentUriHash { get; set; }
    }
}
