/*
 * Concrete xConnect event type; every instance carries the fixed id below plus the timestamp given
 * to it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class BreadcrumbReset : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("988ABA8D-FDCB-432C-9EDC-438CD7100297");
        public BreadcrumbReset(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
