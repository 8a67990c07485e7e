/*
 * Defines an xConnect event whose fixed definition id is the key the converter's table uses for
 * it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetUnexclusion : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("3FF89995-7C50-4381-9A1D-A4B99A705527");
        public FacetUnexclusion(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
