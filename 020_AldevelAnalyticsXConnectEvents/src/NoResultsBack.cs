/*
 * Defines a concrete xConnect event; the converter and the model both key on its fixed definition
 * id.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class NoResultsBack : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("5C5D8894-95CA-4295-963F-BAF7A6FF3013");
        public NoResultsBack(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
