/*
 * Defines an xConnect event that always passes its fixed definition id and the supplied timestamp
 * to Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSliderClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("7F2A1375-97B9-41C9-8F04-E0E5BC137440");
        public FacetSliderClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
