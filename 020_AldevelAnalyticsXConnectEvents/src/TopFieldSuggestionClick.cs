/*
 * Concrete xConnect event type; the converter creates it from a page event's DateTime when the ids
 * match.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class TopFieldSuggestionClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("73ABD6D0-66DA-4FD3-B161-E67270D15CEA");
        public TopFieldSuggestionClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
