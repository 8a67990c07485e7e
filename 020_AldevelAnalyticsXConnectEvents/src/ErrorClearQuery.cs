/*
 * Concrete xConnect event type tagged with the fixed id below and the timestamp passed to its
 * constructor.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class ErrorClearQuery : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("A2B1C7AF-AA9B-4CCE-81FA-E235FD3D4064");
        public ErrorClearQuery(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
