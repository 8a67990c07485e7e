/*
 * Defines a concrete xConnect event; every instance carries the fixed definition id below and the
 * timestamp it receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetSelectionFromOmnibox : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("4F80A7BB-E4E1-4C32-87BD-6C2ABFFF0FEC");
        public FacetSelectionFromOmnibox(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
