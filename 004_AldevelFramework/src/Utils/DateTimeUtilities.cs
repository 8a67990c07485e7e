using System;
using System.Globalization;
using System.Threading;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Provides functionality commonly needed when interacting with DateTime objects
  /// </summary>
  public static class DateTimeUtilities
  {
    /// <summary>
    /// Seeded with the current UTC ticks so the first value from GetNextTick is never below the
    /// clock at type initialization.
    /// </summary>
    private static long s_LastTimeStamp = DateTime.UtcNow.Ticks;

    /// <summary>
    /// Represents the DateTime object of the Unix/POSIX Epoch
    /// </summary>
    public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Converts a DateTime object to a format that is recognized by the Aldevel Usage Analytics client.
    /// </summary>
    /// <param name="p_DateTime">DateTime object to be formatted.</param>
    /// <returns>A string that represents the date and time of the specified DateTime object.</returns>
    public static string ToUsageAnalyticsFormat(this DateTime p_DateTime)
    {
      // Converts to UTC first, so a Local or Unspecified value is shifted before formatting; four
      // fractional digits keep tenths of a millisecond, e.g. 2020-01-02 03:04:05.1234.
      return p_DateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss.ffff", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts a string to a UTC DateTime object.
    /// </summary>
    /// <param name="p_DateTimeInUsageAnalyticsFormat">String to be parsed.</param>
    /// <returns>DateTime object representing the given string.</returns>
    public static DateTime FromUsageAnalyticsFormat(string p_DateTimeInUsageAnalyticsFormat)
    {
      Precondition.NotNull(p_DateTimeInUsageAnalyticsFormat, () => p_DateTimeInUsageAnalyticsFormat);

      // AdjustToUniversal with no zone marker in the format treats the text as local time and
      // shifts it to UTC; the result's Kind is Utc. Text that does not match the exact pattern
      // throws FormatException.
      return DateTime.ParseExact(p_DateTimeInUsageAnalyticsFormat, "yyyy-MM-dd HH:mm:ss.ffff", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
    }

    /// <summary>
    /// Returns the timestamp (number of seconds since 1/1/1970 00:00:00.000 UTC) from the given DateTime object.
    /// </summary>
    /// <param name="p_DateTime">The DateTime object from which the timestamp will be extracted.</param>
    /// <returns>The timestamp representing the given DateTime object.</returns>
    public static long ToTimestamp(this DateTime p_DateTime)
    {
      Precondition.NotNull(p_DateTime, () => p_DateTime);

      // Truncates toward zero, so 1.9 seconds after the epoch gives 1 and 1.9 seconds before it
      // gives -1. A Local value is subtracted as if it were UTC, since DateTime subtraction
      // ignores Kind.
      return (long)(p_DateTime - Epoch).TotalSeconds;
    }

    /// <summary>
    /// Converts a Java timestamp number to a .NET DateTime.
    /// </summary>
    /// <param name="p_Timestamp">The Java timestamp to convert.</param>
    /// <returns>A DateTime object representing the given Java timestamp.</returns>
    public static DateTime ConvertFromJavaTimestamp(long p_Timestamp)
    {
      // The timestamp is milliseconds since the epoch; e.g. 86400000 gives 1970-01-02 00:00 UTC
      // before the local offset is applied.
      var epochDate = Epoch.AddMilliseconds(p_Timestamp);
      // The offset is local minus UTC at that instant, so daylight saving in effect on that date
      // is taken into account.
      var offset = epochDate.ToLocalTime() - epochDate;

      // The result holds local wall-clock time but keeps Kind Utc, so a later ToUniversalTime
      // leaves it unchanged.
      return epochDate.Add(offset);
    }

    /// <summary>
    /// Converts a .NET DateTime to a Java timestamp number.
    /// </summary>
    /// <param name="p_DateTime">The DateTime object to convert.</param>
    /// <returns>A long representing the given DateTime object.</returns>
    public static long ConvertToJavaTimestamp(DateTime p_DateTime)
    {
      var utcDate = p_DateTime.ToUniversalTime();
      // For a Utc or Local input this is the local offset at that instant; an Unspecified input is
      // treated as local by ToUniversalTime and as UTC by ToLocalTime, so the two conversions
      // disagree.
      var offset = p_DateTime.ToLocalTime() - utcDate;

      // Subtracting the offset inverts ConvertFromJavaTimestamp for a value that came from it;
      // e.g. at UTC+2 a result showing 12:00 maps back to 10:00 UTC.
      return (long)(utcDate.Subtract(offset) - Epoch).TotalMilliseconds;
    }

    /// <summary>
    /// Gets the value of the next monotonically increasing tick.
    /// </summary>
    /// <returns>Next monotonically increasing tick.</returns>
    public static long GetNextTick()
    {
      long originalValue;
      long newValue;
      do
      {
        // Re-read on every attempt, because another thread may have advanced the value since the
        // last try.
        originalValue = s_LastTimeStamp;
        // Adding one tick when the clock has not moved, or has moved backwards, keeps every
        // returned value strictly greater than the one before it.
        newValue = Math.Max(DateTime.UtcNow.Ticks, originalValue + 1);
      }
      while (Interlocked.CompareExchange(ref s_LastTimeStamp, newValue, originalValue) != originalValue);

      return newValue;
    }

    /// <summary>
    /// Subtracts the specified number of days to the DateTime object.
    /// </summary>
    /// <param name="p_DateTime">DateTime object to which the subtraction operation will be performed.</param>
    /// <param name="p_DaysToSubtract">Number of days to subtract.</param>
    /// <returns>Date time object after having subtracted the specified number of days.</returns>
    public static DateTime SubtractDays(this DateTime p_DateTime, int p_DaysToSubtract)
    {
      Precondition.NotNull(p_DateTime, () => p_DateTime);

      // A negative count moves the date forward; int.MinValue cannot be negated and wraps to
      // itself.
      return p_DateTime.AddDays(-p_DaysToSubtract);
    }

    /// <summary>
    /// Converts a DateTime object to a format that is recognized by the Aldevel indexing framework.
    /// </summary>
    /// <param name="p_DateTime">DateTime object to be formatted.</param>
    /// <returns>A string that represents the date and time of the specified DateTime object.</returns>
    public static string ToIndexFormat(this DateTime p_DateTime)
    {
      Precondition.NotNull(p_DateTime, () => p_DateTime);

      // Z is a literal here, not a zone specifier; the UTC conversion first is what makes it true,
      // e.g. 2020/01/02@03:04:05Z.
      return p_DateTime.ToUniversalTime().ToString("yyyy/MM/dd@HH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts a DateTime object to a format that is recognized by the Aldevel Search UI framework.
    /// </summary>
    /// <param name="p_DateTime">DateTime object to be formatted.</param>
    /// <returns>A string that represents the date and time of the specified DateTime object.</returns>
    public static string ToSearchUiFormat(this DateTime p_DateTime)
    {
      Precondition.NotNull(p_DateTime, () => p_DateTime);

      // Formats the value as given, with no UTC conversion, yet always appends Z and a fixed .000,
      // so callers must pass a UTC value and milliseconds are dropped.
      return p_DateTime.ToString("yyyy-MM-ddTHH:mm:ss.000Z", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts a DateTime object to a format that is recognized by the Aldevel indexing framework.
    /// The difference between this function and "ToIndexFormat" is the absence of a millisecond component.
    /// </summary>
    /// <param name="p_DateTime">DateTime object to be formatted.</param>
    /// <returns>A string that represents the date and time of the specified DateTime object.</returns>
    public static string ToIndexSearchFormat(this DateTime p_DateTime)
    {
      Precondition.NotNull(p_DateTime, () => p_DateTime);

      // Same pattern as ToIndexFormat without the trailing Z, so FromIndexFormat cannot parse this
      // output.
      return p_DateTime.ToUniversalTime().ToString("yyyy/MM/dd@HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Function that converts Aldevel's compatible time format to a DateTime object.
    /// </summary>
    /// <param name="p_DateTimeIndexFormat">String to be parsed.</param>
    /// <returns>DateTime object representing the given string.</returns>
    public static DateTime FromIndexFormat(string p_DateTimeIndexFormat)
    {
      Precondition.NotNull(p_DateTimeIndexFormat, () => p_DateTimeIndexFormat);

      // The format treats Z as a literal and AdjustToUniversal reads the text as local time, so
      // the result is shifted by the server's offset rather than taken as UTC.
      return DateTime.ParseExact(p_DateTimeIndexFormat, "yyyy/MM/dd@HH:mm:ssZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
    }

    /// <summary>
    /// Function that converts Aldevel's compatible time format to a DateTime object.
    /// </summary>
    /// <param name="p_DateTimeIndexFormat">String to be parsed.</param>
    /// <param name="p_DefaultDateTime">DateTime object to be returned if the index date cannot be parsed.</param>
    /// <returns>DateTime object representing the given string.</returns>
    public static DateTime FromIndexFormat(string p_DateTimeIndexFormat, DateTime p_DefaultDateTime)
    {
      Precondition.NotNull(p_DateTimeIndexFormat, () => p_DateTimeIndexFormat);
      Precondition.NotNull(p_DefaultDateTime, () => p_DefaultDateTime);

      DateTime dateTime;

      // Returns the default instead of throwing on text that does not match the exact pattern.
      return DateTime.TryParseExact(p_DateTimeIndexFormat, "yyyy/MM/dd@HH:mm:ssZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dateTime)
                    ? dateTime
                    : p_DefaultDateTime;
    }
  }
}
