using System;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using System.ComponentModel;

namespace Aldevel.Framework.Conversion
{
  /// <summary>
  /// This class takes care of converting a <see cref="DateTime"/> to and from its index representation.
  /// </summary>
  public class DateTimeValueConverter : TypeConverter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IContentSearchConfigurationSettings m_ContentSearchConfigurationSettings;

    public DateTimeValueConverter() : this(ContentSearchConfigurationSettingsProvider.GetInstance())
    {
    }

    internal DateTimeValueConverter(IContentSearchConfigurationSettings p_ContentSearchConfigurationSettings)
    {
      Precondition.NotNull(p_ContentSearchConfigurationSettings, () => p_ContentSearchConfigurationSettings);
      m_ContentSearchConfigurationSettings = p_ContentSearchConfigurationSettings;
    }

    /// <summary>
    /// This method asks the <see cref="DateTimeValueConverter"/> if it can convert from the <c>p_SourceType</c>.
    /// <para/>The returned value is true only when <c>p_SourceType</c> is <see cref="DateTime"/> or <see cref="String"/>.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_SourceType">A Type that represents the type you want to convert from</param>
    /// <returns>A bool indicating if the type descriptor can convert from a Type </returns>
    public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
    {
      s_Logger.TraceEntering("CanConvertFrom");

      // Only an exact DateTime or a string matches; a nullable DateTime or a derived type returns
      // false.
      bool returnValue = p_SourceType == typeof(DateTime) || p_SourceType == typeof(string);

      s_Logger.TraceExiting("CanConvertFrom");
      return returnValue;
    }

    /// <summary>
    /// This method asks the <see cref="DateTimeValueConverter"/> if it can convert to the <c>p_DestinationType</c> from a <see cref="DateTime"/>.
    /// <para/>The returned value is true only when <c>p_DestinationType</c> is <see cref="String"/>.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_DestinationType">A Type that represents the type you want to convert to</param>
    /// <returns>A bool indicating if the type descriptor can convert to a Type </returns>
    public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
    {
      s_Logger.TraceEntering("CanConvertTo");

      bool returnValue = p_DestinationType == typeof(string);


      s_Logger.TraceExiting("CanConvertTo");
      return returnValue;
    }

    /// <summary>
    /// Converts the specified value object to a <see cref="System.DateTime"/> object.
    /// </summary>
    /// <param name="p_Context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/>  that provides a format context. </param>
    /// <param name="p_Culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the index format is read with the invariant culture. </param>
    /// <param name="p_Value">The timestamp or string to convert to a <see cref="System.DateTime"/>. </param>
    /// <returns>A <see cref="System.DateTime" /> that represents the converted value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
    {
      s_Logger.TraceEntering("ConvertFrom");

      // A boxed long also passes this cast, so longs take the Java timestamp path instead of
      // string parsing.
      System.Nullable<long> longValue = p_Value as System.Nullable<long>;
      var stringValue = p_Value as string;
      // DateTime.MinValue is returned whenever the input is neither a long nor a parsable string;
      // errors are logged, not thrown.
      var convertedDateTime = DateTime.MinValue;
      if (longValue != null)
      {
        convertedDateTime = DateTimeUtilities.ConvertFromJavaTimestamp((long) p_Value);
      }
      else if (stringValue == null)
      {
        s_Logger.Error("A string is needed to parse a correct Datetime");
      }
      else if (!DateTime.TryParseExact(stringValue, "yyyy/MM/dd@HH:mm:ssZ", p_Culture ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out convertedDateTime) &&
               !DateTime.TryParseExact(stringValue, m_ContentSearchConfigurationSettings.IndexDateFormat(), p_Culture, DateTimeStyles.None, out convertedDateTime))      
      {
        s_Logger.Error("Unable to create Datetime from string \"{0}\" with format \"{1}\"", stringValue, "yyyy/MM/dd@HH:mm:ssZ");
      }
      else
      {
        // Local and unspecified values are shifted to UTC; a UTC value is left as parsed. An
        // unspecified value is treated as local by ToUniversalTime, so the server time zone
        // changes the result.
        if (convertedDateTime.Kind == DateTimeKind.Local || convertedDateTime.Kind == DateTimeKind.Unspecified)
        {
          // 'Cause Sitecore marks all value into Local.
          convertedDateTime = convertedDateTime.ToUniversalTime();
        }
      }

      s_Logger.TraceExiting("ConvertFrom");

      return convertedDateTime;
    }

    /// <summary>
    /// Converts the specified <see cref="System.DateTime"/> to a <see cref="System.String"/> in universal time.
    /// </summary>
    /// <param name="p_Context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/>  that provides a format context. </param>
    /// <param name="p_Culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the invariant culture is used. </param>
    /// <param name="p_DateToConvert">The <see cref="System.DateTime"/> to convert.</param>
    /// <param name="p_DestinationType">The <see cref="System.Type"/> to convert to. </param>
    /// <returns>A <see cref="System.String" /> that represents the converted value. </returns>
    public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_DateToConvert, Type p_DestinationType)
    {
      s_Logger.TraceEntering("ConvertTo");
      
      // A non-DateTime input yields an empty string rather than an exception.
      string convertedString = string.Empty;

      if(p_DateToConvert is DateTime)
      {
        var dateToConvert = (DateTime) p_DateToConvert;
        if (dateToConvert.Kind == DateTimeKind.Local || dateToConvert.Kind == DateTimeKind.Unspecified)
        {
          // 'Cause Sitecore marks all value into Local.
          dateToConvert = dateToConvert.ToUniversalTime();
        }
        // Example: 5 March 2014 14:30:00 UTC is written as "2014/03/05@14:30:00Z"; the trailing Z
        // is a literal, not an offset specifier.
        convertedString = dateToConvert.ToString("yyyy/MM/dd@HH:mm:ssZ", p_Culture ?? CultureInfo.InvariantCulture);
      }
      else
      {
        s_Logger.Error("Unable to convert a non Datetime object. Type was {0}", p_DateToConvert);
      }
      s_Logger.TraceExiting("ConvertTo");
      return convertedString;
    }
  }
}
