/*
 * Converts between double values and invariant-culture text for the TypeConverter mechanism. The
 * caller's culture argument is not consulted in either direction. Empty or unparsable input does
 * not throw: an error is logged and 0 is returned, so callers cannot tell a failure from a real
 * zero.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{
    public class DoubleValueConverter : TypeConverter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
        {
            return p_SourceType == typeof(string) || p_SourceType == typeof(double);
        }

        public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
        {
            return p_DestinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
        {
            // Formatting a double with the invariant culture before reparsing keeps a period as
            // the decimal separator, whatever the thread culture is.
            string mValueAsString = p_Value is IFormattable
                ? ((IFormattable)p_Value).ToString(null, CultureInfo.InvariantCulture)
                : p_Value.ToString();
            double mValue = 0d;

            if (String.IsNullOrEmpty(mValueAsString))
            {
                s_Logger.Error("Could not convert the value to double, the given value was empty.");
            }
            else if (!Double.TryParse(mValueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out mValue))
            {
                s_Logger.Error("Input string was not in a correct format");
            }

            return mValue;
        }

        public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
        {
            // Anything other than a boxed double fails this cast with InvalidCastException.
            return ((double)p_Value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
