/*
 * Concrete xConnect event type carrying the fixed id below and the timestamp passed to its
 * constructor.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class Pager : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("2D5E4896-3DE3-4455-8498-6417F3D6DF8C");
        public Pager(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
