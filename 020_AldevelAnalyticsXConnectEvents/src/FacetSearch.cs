/*
 * Defines an xConnect event whose fixed definition id is the key the converter's table uses for
 * it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSearch : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("12C09500-3C78-422E-B6BA-30C1E584ED76");
        public FacetSearch(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
