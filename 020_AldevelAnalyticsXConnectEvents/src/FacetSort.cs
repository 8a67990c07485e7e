/*
 * Defines a concrete xConnect event tagged with the fixed id below and the timestamp its
 * constructor receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSort : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("641327D9-F155-4A15-AE6F-A269DE240430");
        public FacetSort(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
