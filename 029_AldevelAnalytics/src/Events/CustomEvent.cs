/*
 * Analytics event adding a free-form action type and action cause.
 */
namespace Aldevel.Analytics.Events
{
    public class CustomEvent : AnalyticsEvent
    {
        public string ActionType { get; set; }
        public string ActionCause { get; set; }
    }
}
