/*
 * Base contract that gives analytics content data a Name.
 */
namespace Aldevel.Framework.Fields.Analytics
{
    public interface IAnalyticsContentData
    {
        string Name { get; }
    }
}
