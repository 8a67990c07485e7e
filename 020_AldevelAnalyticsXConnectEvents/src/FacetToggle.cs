/*
 * Concrete xConnect event type; every instance carries the fixed id below plus the timestamp given
 * to it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetToggle : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("C214508F-A08F-47EA-9B05-139396B779DF");
        public FacetToggle(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
