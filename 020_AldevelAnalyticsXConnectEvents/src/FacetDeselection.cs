/*
 * Defines a concrete xConnect event tagged with the fixed id below and the timestamp its
 * constructor receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetDeselection : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("CA133E78-8B07-475F-8841-312305F8BEC9");
        public FacetDeselection(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
