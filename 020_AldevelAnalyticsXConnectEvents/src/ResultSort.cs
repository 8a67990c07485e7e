/*
 * Defines a concrete xConnect event tagged with the fixed id below and the timestamp its
 * constructor receives.
 */
namespace Aldevel.Analytics.XConnect.Events
{
    // Event schema class
    public class ResultSort : Sitecore.XConnect.Event
    {
        public static System.Guid EventDefinitionId { get; } = new System.Guid("2E6FB9E2-14F0-4D97-A359-D1569695B787");
        public ResultSort(System.DateTime p_Timestamp) : base(EventDefinitionId, p_Timestamp)
        {
        }
    }
}
