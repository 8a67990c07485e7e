using System;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
  /// <summary>
  /// Date time format utilities class.
  /// </summary>
  /// <remarks>
  /// This class will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class DateTimeUtilities
  {
    // Standard date time pattern used for sitecore ISO stuff.
    // e.g. 20100628T092306Z
    private const string SITECORE_ISO_DATETIME_PATTERN = @"^\[?(?<year>\d{4})(?<month>\d{2})(?<day>\d{2})(?:T(?<hours>\d{2})(?<minutes>\d{2})?(?<seconds>\d{2})?Z)?\]?$";

    // Possible date time pattern used for sitecore stuff.
    // e.g. 20100628, 201006281205, 20100628123000
    private const string SITECORE_DATETIME_PATTERN = @"^\[?(?<year>\d{4})(?<month>\d{2})(?<day>\d{2})(?<hours>\d{2})?(?<minutes>\d{2})?(?<seconds>\d{2})?(?<milliseconds>\d{3})?\]?$";

    /// <summary>
    /// Names of the named groups in the two date patterns; they must match the group names spelled
    /// inside those patterns or the Groups lookups return failed, empty groups.
    /// </summary>
    private const string YEAR_GROUP = "year";
    private const string MONTH_GROUP = "month";
    private const string DAY_GROUP = "day";
    private const string HOURS_GROUP = "hours";
    private const string MINUTES_GROUP = "minutes";
    private const string SECONDS_GROUP = "seconds";

    /// <summary>
    /// Compiled once and shared; a static Regex is safe to use from many threads for matching.
    /// </summary>
    private static readonly Regex s_SitecoreIsoDateTimePattern = new Regex(SITECORE_ISO_DATETIME_PATTERN, RegexOptions.Compiled);
    private static readonly Regex s_SitecoreDateTimePattern = new Regex(SITECORE_DATETIME_PATTERN, RegexOptions.Compiled);

    // Standard sitecore interval pattern e.g. [123 TO 456]
    private const string SITECORE_INTERVAL_PATTERN = @"^\[(?<fromValue>\d+)\sTO\s(?<toValue>\d+)\]$";

    /// <summary>
    /// Must match the group names inside the interval pattern.
    /// </summary>
    private const string INTERVAL_FROM_GROUP = "fromValue";
    private const string INTERVAL_TO_GROUP = "toValue";

    /// <summary>
    /// IgnoreCase lets the separator be written as "to" as well as "TO".
    /// </summary>
    private static readonly Regex s_SitecoreIntervalPattern = new Regex(SITECORE_INTERVAL_PATTERN, RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // Aldevel DateTime pattern e.g. 2012/05/23@12:30:00, 2012/05/23
    private const string ALDEVEL_DATETIME_PATTERN = @"^\d{4}/\d{2}/\d{2}(?:@\d{2}:\d{2}:\d{2})?$";

    private static readonly Regex s_AldevelDateTimePattern = new Regex(ALDEVEL_DATETIME_PATTERN, RegexOptions.Compiled);

    // Aldevel DateTime Formats
    private const string ALDEVEL_DATE_FORMAT = "{0}/{1:00}/{2:00}";
    private const string ALDEVEL_TIME_FORMAT = "@{0:00}:{1:00}:{2:00}";

    /// <summary>
    /// Returns whether the specified value is using the aldevel date time format.
    /// </summary>
    /// <param name="p_Value">The value to check.</param>
    /// <returns>True, if the specified value is using the aldevel date time format.</returns>
    public static bool IsAldevelDateTimeFormat(string p_Value)
    {
      // Matches only the whole value: "2012/05/23" and "2012/05/23@12:30:00" pass, a date with
      // hours but no seconds does not.
      Precondition.NotNull(() => p_Value);
      
      return s_AldevelDateTimePattern.IsMatch(p_Value);
    }

    /// <summary>
    /// Tries to trim the brackets arround the specified value.
    /// </summary>
    /// <param name="p_Value">The value to trim the brackets from.</param>
    /// <param name="p_TrimmedValue">The trimme value.</param>
    /// <returns>True, if the value is a valid value.</returns>
    public static bool TryTrimSurroundingBrackets(string p_Value, out string p_TrimmedValue)
    {
      Precondition.NotNull(() => p_Value);
      
      p_TrimmedValue = p_Value;

      // Brackets count only as a pair; a single opening or closing bracket makes the value
      // invalid.
      bool startsWithBrace = p_Value.StartsWith("[");
      bool endsWithBrace = p_Value.EndsWith("]");
      if ( startsWithBrace && endsWithBrace )
      {
        // "[abc]" becomes "abc"; "[]" becomes the empty string.
        p_TrimmedValue = p_Value.Substring(1, p_Value.Length-2);
        return true;
      }

      // Without brackets the value is valid and the trimmed value is the input unchanged; with one
      // bracket the result is false and the input is still returned as is.
      return (!startsWithBrace && !endsWithBrace);
    }

    /// <summary>
    /// Converts a sitecore format string to aldevel one.
    /// </summary>
    /// <param name="p_Value">The value to convert.</param>
    /// <param name="p_ConvertedValue">The converted value.</param>
    /// <returns>True, if it was possible to convert the value.</returns>
    public static bool TryConvertSitecoreDateTimeToAldevelFormat(string p_Value, out string p_ConvertedValue)
    {
      Precondition.NotNull(() => p_Value);

      bool wasConverted = false;
      // On failure the caller gets the input back unchanged.
      p_ConvertedValue = p_Value;

      // Try with the standard date time pattern
      Match matchedDate = s_SitecoreIsoDateTimePattern.Match(p_Value);

      // The ISO pattern is tried first because the other pattern cannot read the "T...Z" form, so
      // "20100628T092306Z" would not match it.
      if (!matchedDate.Success)
      {
        // Try with the possible date time pattern
        matchedDate = s_SitecoreDateTimePattern.Match(p_Value);
      }

      if (matchedDate.Success)
      {
        int year = int.Parse(matchedDate.Groups[YEAR_GROUP].Value);
        int month = int.Parse(matchedDate.Groups[MONTH_GROUP].Value);
        int day = int.Parse(matchedDate.Groups[DAY_GROUP].Value);

        // Month and day are padded to two digits, e.g. 20100628 gives "2010/06/28". The digits are
        // not checked as a real date, so a month of 13 passes through.
        p_ConvertedValue = String.Format(ALDEVEL_DATE_FORMAT, year, month, day);

        // The time part is added only when hours were matched; missing minutes or seconds are
        // written as 00. Milliseconds are matched but dropped, so 20100628123000123 gives
        // "2010/06/28@12:30:00".
        if (matchedDate.Groups[HOURS_GROUP].Success)
        {
          int hours = 0, minutes = 0, seconds = 0;

          if (matchedDate.Groups[HOURS_GROUP].Success)
            hours = int.Parse(matchedDate.Groups[HOURS_GROUP].Value);

          if (matchedDate.Groups[MINUTES_GROUP].Success)
            minutes = int.Parse(matchedDate.Groups[MINUTES_GROUP].Value);

          if (matchedDate.Groups[SECONDS_GROUP].Success)
            seconds = int.Parse(matchedDate.Groups[SECONDS_GROUP].Value);

          p_ConvertedValue = p_ConvertedValue + String.Format(ALDEVEL_TIME_FORMAT, hours, minutes, seconds);
        }

        wasConverted = true;
      }

      return wasConverted;
    }

    /// <summary>
    /// Tries to parse the specified sitecore date time interval and returns both values.
    /// </summary>
    /// <param name="p_Value">The value to parse.</param>
    /// <param name="p_FromValue">The interval start value.</param>
    /// <param name="p_ToValue">The interval end value.</param>
    /// <returns>True, if the value could be succesfully parsed.</returns>
    public static bool TryParseSitecoreInterval(string p_Value, out string p_FromValue, out string p_ToValue)
    {
      Precondition.NotNull(() => p_Value);

      // On failure both bounds are empty strings, not null.
      p_FromValue = "";
      p_ToValue = "";

      bool wasParsed = false;

      // Only plain digit bounds are accepted, e.g. "[123 TO 456]" gives "123" and "456"; signs,
      // decimals or "*" make it fail. The order of the bounds is not checked.
      Match matchInterval = s_SitecoreIntervalPattern.Match(p_Value);

      if (matchInterval.Success)
      {
        p_FromValue = matchInterval.Groups[INTERVAL_FROM_GROUP].Value;
        p_ToValue = matchInterval.Groups[INTERVAL_TO_GROUP].Value;
        wasParsed = true;
      }

      return wasParsed;
    }
  }
}
