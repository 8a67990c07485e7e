/*
 * Defines an xConnect event tagged with the fixed id below; this id must stay distinct from every
 * other event's id.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class SearchQuerySubmit : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("B388E6B2-9C69-4FE3-A8FE-6BA0F478EF46");
        public SearchQuerySubmit(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
