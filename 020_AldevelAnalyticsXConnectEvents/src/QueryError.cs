/*
 * Defines an xConnect event that always passes its fixed definition id and the supplied timestamp
 * to Event.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class QueryError : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("BE548490-AA23-46A7-B99B-8C50258AF6F9");
        public QueryError(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
