/*
 * Concrete xConnect event type; every instance carries the fixed id below plus the timestamp given
 * to it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class SearchQueryLink : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("2B98932F-6860-4535-AF34-30A868A841BC");
        public SearchQueryLink(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
