/*
 * xConnect event class whose constructor forwards the timestamp, together with the fixed id below,
 * to the base Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class DocumentClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("A4113BAA-32DE-4213-8615-5B3339476915");
        public DocumentClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
