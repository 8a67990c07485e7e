/*
 * Gives the analytics provider its own DateTime converter type, adding nothing to its base.
 */
using Aldevel.Framework.Conversion;

namespace Aldevel.SearchProvider.Analytics.Conversion
{
    public class AnalyticsDateTimeValueConverter : DateTimeValueConverter
    {
    }
}
