/*
 * xConnect event class whose constructor forwards the timestamp, together with the fixed id below,
 * to the base Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class SearchAsYouType : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("01AEE528-F167-41B2-8153-7AF34F798CD9");
        public SearchAsYouType(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
