/*
 * xConnect event class tagged with the fixed id below; this id must stay distinct from every other
 * event's id.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSliderGraphClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("DD0ED7BD-3C2E-4AD0-9B34-539AF9502C68");
        public FacetSliderGraphClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
