/*
 * Defines an xConnect event whose fixed definition id is the key the converter's table uses for
 * it.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class SearchboxClear : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("0543EA9B-B532-4BDE-989B-341EF893BBF5");
        public SearchboxClear(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
