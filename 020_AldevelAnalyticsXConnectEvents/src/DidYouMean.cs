/*
 * Defines an xConnect event that always passes its fixed definition id and the supplied timestamp
 * to Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class DidYouMean : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("840F3539-8B5D-40BF-87BD-B9747FC7B990");
        public DidYouMean(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
