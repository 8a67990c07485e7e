/*
 * Concrete xConnect event type; the converter creates it from a page event's DateTime when the ids
 * match.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class RecommendationQuery : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("EC2601EE-F9B6-4BD5-9FDA-FB8E0376AD6D");
        public RecommendationQuery(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
