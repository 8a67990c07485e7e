/*
 * Defines a concrete xConnect event tagged with the fixed id below and the timestamp its
 * constructor receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class BreadcrumbClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("248E38C0-65C9-4B6B-8342-E3D2A7712529");
        public BreadcrumbClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
