/*
 * Converts between float values and invariant-culture text as a TypeConverter, in the same way as
 * the decimal and double converters. Parsing always uses the invariant culture with
 * NumberStyles.Any. Empty or unparsable text is logged as an error and becomes 0f rather than an
 * exception.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{
    public class FloatValueConverter : TypeConverter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
        {
            // Only string and float sources are declared. Other numeric types, such as double, are
            // reported as unconvertible even though ConvertFrom would accept any object through
            // its ToString.
            return p_SourceType == typeof(string) || p_SourceType == typeof(float);
        }

        public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
        {
            return p_DestinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
        {
            string mValueAsString = p_Value is IFormattable
                ? ((IFormattable)p_Value).ToString(null, CultureInfo.InvariantCulture)
                : p_Value.ToString();
            float mValue = 0f;

            if (String.IsNullOrEmpty(mValueAsString))
            {
                s_Logger.Error("Could not convert the value to float, the given value was empty.");
            }
            else if (!Single.TryParse(mValueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out mValue))
            {
                s_Logger.Error("Input string was not in a correct format");
            }

            return mValue;
        }

        public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
        {
            return ((float)p_Value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
