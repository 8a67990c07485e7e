/*
 * Defines a concrete xConnect event; every instance carries the fixed definition id below and the
 * timestamp it receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class RecommendationClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("3107D9CA-D15A-4C9A-9F4B-F3D2096AA2DB");
        public RecommendationClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
