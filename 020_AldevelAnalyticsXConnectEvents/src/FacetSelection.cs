/*
 * xConnect event class whose constructor forwards the timestamp, together with the fixed id below,
 * to the base Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSelection : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("F43808B4-5E27-453C-A0BE-9E983678D35B");
        public FacetSelection(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
