/*
 * Converts between decimal values and invariant-culture text through the TypeConverter mechanism.
 * Parsing ignores the caller's culture and never throws on bad text: it logs an error and returns
 * zero. Text output also uses the invariant culture, so both directions agree on the decimal
 * point.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{
    public class DecimalValueConverter : TypeConverter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
        {
            return p_SourceType == typeof(string) || p_SourceType == typeof(decimal);
        }

        public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
        {
            return p_DestinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
        {
            // A decimal input is formatted invariantly and then reparsed, so it comes back
            // unchanged.
            string mValueAsString = p_Value is IFormattable ? ((IFormattable)p_Value).ToString(null, CultureInfo.InvariantCulture) : p_Value.ToString();
            decimal mValue = 0.0M;

            if (String.IsNullOrEmpty(mValueAsString))
            {
                s_Logger.Error("Could not convert the value to decimal, the given value was empty.");
            }
            else if (!decimal.TryParse(mValueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out mValue))
            {
                s_Logger.Error("Input string was not in a correct format");
            }

            return mValue;
        }

        public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
        {
            // A value that is not a boxed decimal throws InvalidCastException here.
            return ((decimal)p_Value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
