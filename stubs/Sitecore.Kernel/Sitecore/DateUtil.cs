// Stand-in for the host's Sitecore.DateUtil: the host's compact ISO date form "yyyyMMddTHHmmss[Z]" (date-only "yyyyMMdd" too).
using System;
using System.Globalization;

namespace Sitecore
{
    /// <summary>
    /// Reads and writes the host's compact ISO dates, where a trailing Z marks UTC; when parsing,
    /// any text after a colon (such as ticks) is dropped, and ParseDateTime then falls back to
    /// invariant-culture parsing and finally to the default.
    /// </summary>
    public static class DateUtil
    {
        private static readonly string[] s_IsoFormats = { "yyyyMMdd'T'HHmmss'Z'", "yyyyMMdd'T'HHmmss", "yyyyMMdd" };

        public static bool IsIsoDate(string value)
        {
            DateTime parsed;
            return TryParseIso(value, out parsed);
        }

        public static DateTime IsoDateToDateTime(string value)
        {
            return IsoDateToDateTime(value, DateTime.MinValue);
        }

        public static DateTime IsoDateToDateTime(string value, DateTime defaultValue)
        {
            DateTime parsed;
            return TryParseIso(value, out parsed) ? parsed : defaultValue;
        }

        public static DateTime ParseDateTime(string value, DateTime defaultValue)
        {
            DateTime parsed;
            if (TryParseIso(value, out parsed)) {
                return parsed;
            }
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) ? parsed : defaultValue;
        }

        public static string ToIsoDate(DateTime value)
        {
            return ToIsoDate(value, false);
        }

        public static string ToIsoDate(DateTime value, bool includeTicks)
        {
            string iso = value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
            return (value.Kind == DateTimeKind.Utc ? iso + "Z" : iso) + (includeTicks ? ":" + value.Ticks.ToString(CultureInfo.InvariantCulture) : string.Empty);
        }

        private static bool TryParseIso(string value, out DateTime parsed)
        {
            parsed = DateTime.MinValue;
            if (string.IsNullOrEmpty(value)) {
                return false;
            }
            string text = value.Split(':')[0];
            var styles = text.EndsWith("Z") ? DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal : DateTimeStyles.None;
            return DateTime.TryParseExact(text, s_IsoFormats, CultureInfo.InvariantCulture, styles, out parsed);
        }
    }
}
