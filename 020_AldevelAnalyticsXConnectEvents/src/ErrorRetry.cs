/*
 * Defines an xConnect event that always passes its fixed definition id and the supplied timestamp
 * to Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class ErrorRetry : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("0413AFB2-6F9C-4DFD-BAD9-0371822181D1");
        public ErrorRetry(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
