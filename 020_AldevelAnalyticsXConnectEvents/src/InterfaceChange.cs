/*
 * xConnect event class whose constructor forwards the timestamp, together with the fixed id below,
 * to the base Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class InterfaceChange : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("D85A6488-0B29-4663-8BEF-309C533990D5");
        public InterfaceChange(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
