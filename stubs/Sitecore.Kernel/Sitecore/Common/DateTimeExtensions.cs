// Stand-in for the host's Sitecore.Common.DateTimeExtensions: DateTime range test, bounds included.
namespace Sitecore.Common
{
    public static class DateTimeExtensions
    {
        public static bool InRange(this System.DateTime value, System.DateTime from, System.DateTime to)
        {
            return value >= from && value <= to;
        }
    }
}
