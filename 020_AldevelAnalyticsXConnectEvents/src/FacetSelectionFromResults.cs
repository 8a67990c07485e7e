/*
 * Concrete xConnect event type; the converter creates it from a page event's DateTime when the ids
 * match.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSelectionFromResults : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("6B8AFA81-77F1-4A72-A165-B5D57DCBF55C");
        public FacetSelectionFromResults(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
