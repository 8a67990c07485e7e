/*
 * xConnect event class; the converter builds it from a page event's DateTime under the fixed id
 * below.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class QuickviewClick : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("E7CE4CDD-6343-48E8-AC7F-D9DC81880CAF");
        public QuickviewClick(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
