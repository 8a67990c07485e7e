/*
 * A named profile key with an ID, a value, a percent value and minimum and maximum bounds.
 */
namespace Aldevel.Framework.Fields.Analytics
{
    public interface IContentProfileKey : IAnalyticsContentData
    {
        string ID { get; }
        double MinimumValue { get; }
        double MaximumValue { get; }
        double PercentValue { get; }

        double Value { get; }
    }
}
