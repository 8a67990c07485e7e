/*
 * Concrete xConnect event type; every instance carries the fixed id below plus the timestamp given
 * to it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class FacetExclusion : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("D9EA31C4-6246-4FEA-8091-1006A12297CF");
        public FacetExclusion(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
