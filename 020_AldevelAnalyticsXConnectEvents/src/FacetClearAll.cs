/*
 * xConnect event class; the converter builds it from a page event's DateTime under the fixed id
 * below.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetClearAll : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("134579E4-8116-4000-A4CA-A3A705D781A1");
        public FacetClearAll(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
