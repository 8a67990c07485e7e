/*
 * Converts between TimeSpan and its string or tick-count (long) forms for the TypeConverter
 * framework. CanConvertFrom and CanConvertTo accept only string and long. ConvertFrom parses
 * strings or reads a long as ticks, and ConvertTo produces ticks or text. Input of any other type,
 * or an unparseable string, yields null instead of an exception, and every method logs its entry
 * and exit.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{
    /// <summary>
    /// This class helps to convert a TimeSpan value to a long value and vice versa.
    /// </summary>
    public class TimeSpanValueConverter : TypeConverter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
        {
            s_Logger.TraceEntering("CanConvertFrom");

            bool canConvert = p_SourceType == typeof (string) || p_SourceType == typeof (long);

            s_Logger.TraceExiting("CanConvertFrom");
            return canConvert;
        }

        public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
        {
            s_Logger.TraceEntering("CanConvertTo");

            bool canConvert = p_DestinationType == typeof (string) || p_DestinationType == typeof (long);

            s_Logger.TraceExiting("CanConvertTo");
            return canConvert;
        }

        public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
        {
            s_Logger.TraceEntering("ConvertFrom");
            object result = null;

            if (p_Value != null)
            {
                string stringValue = p_Value as string;
                if (stringValue != null)
                {
                    TimeSpan timeSpan;
                    // A string that TryParse rejects, such as "abc", leaves the result null;
                    // "01:30:00" becomes 90 minutes.
                    if (TimeSpan.TryParse(stringValue, out timeSpan))
                    {
                        result = timeSpan;
                    }
                }
                else
                {
                    // Only a boxed long matches here, so a boxed int such as 5 falls through and
                    // the result stays null.
                    long? ticks = p_Value as long?;
                    if (ticks != null)
                    {
                        // One tick is 100 nanoseconds, so 600000000 ticks gives 60 seconds.
                        result = TimeSpan.FromTicks((long) ticks);
                    }
                }
            }

            s_Logger.TraceExiting("ConvertFrom");
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
        {
            s_Logger.TraceEntering("ConvertTo");
            object result = null;

            // A null or non-TimeSpan value, or a destination type other than long or string,
            // returns null.
            var timeSpan = p_Value as TimeSpan?;
            if (timeSpan != null)
            {
                long ticks = timeSpan.Value.Ticks;
                if (p_DestinationType == typeof (long))
                {
                    result = ticks;
                }
                else if (p_DestinationType == typeof (string))
                {
                    // A 90-minute TimeSpan becomes "01:30:00", which ConvertFrom parses back.
                    result = timeSpan.ToString();
                }
            }

            s_Logger.TraceExiting("ConvertTo");
            return result;
        }
    }
}
