using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{
  /// <summary>
  /// Writes a DateTimeOffset as its tick count and reads back either a date string or a file time.
  /// </summary>
  public class DateTimeOffsetValueConverter : TypeConverter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IContentSearchConfigurationSettings m_ContentSearchConfigurationSettings;

    public DateTimeOffsetValueConverter() : this(ContentSearchConfigurationSettingsProvider.GetInstance())
    {
    }

    internal DateTimeOffsetValueConverter(IContentSearchConfigurationSettings p_ContentSearchConfigurationSettings)
    {
      Precondition.NotNull(p_ContentSearchConfigurationSettings, () => p_ContentSearchConfigurationSettings);
      m_ContentSearchConfigurationSettings = p_ContentSearchConfigurationSettings;
    }

    /// <summary>
    /// This method asks the <see cref="DateTimeOffsetValueConverter"/> if it can convert from the <c>p_SourceType</c> to a <see cref="DateTimeOffset"/>.
    /// If it can't, the method calls the base TypeConverter implementation.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_SourceType">A Type that represents the type you want to convert from</param>
    /// <returns>A bool indicating if the type descriptor can convert from a Type </returns>
    public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
    {
      s_Logger.TraceEntering("CanConvertFrom");

      bool returnValue = true;

      if (p_SourceType != typeof (DateTimeOffset) && p_SourceType != typeof (string))
      {
        returnValue = base.CanConvertFrom(p_Context, p_SourceType);
      }

      s_Logger.TraceExiting("CanConvertFrom");
      return returnValue;
    }

    /// <summary>
    /// This method asks the <see cref="DateTimeOffsetValueConverter"/> if it can convert to the <c>p_DestinationType</c> from a <see cref="DateTimeOffset"/>.
    /// If it can't, the method calls the base TypeConverter implementation.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_DestinationType">A Type that represents the type you want to convert to</param>
    /// <returns>A bool indicating if the type descriptor can convert to a Type </returns>
    public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
    {
      s_Logger.TraceEntering("CanConvertTo");

      bool returnValue = true;

      // Int32 is accepted as a target even though ticks rarely fit in it.
      if (p_DestinationType != typeof (string) && p_DestinationType != typeof (Int32))
      {
        returnValue = base.CanConvertTo(p_Context, p_DestinationType);
      }

      s_Logger.TraceExiting("CanConvertTo");
      return returnValue;
    }

    /// <summary>
    /// Converts the specified value object to a DateTimeOffset object. 
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context. </param>
    /// <param name="p_Culture">A CultureInfo. If null is passed, the current culture is assumed. </param>
    /// <param name="p_Value">The Object to convert. </param>
    /// <returns>An Object that represents the converted value. </returns>
    public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
    {
      s_Logger.TraceEntering("ConvertFrom");

      object returnValue = null;

      if (p_Value != null)
      {
        var stringValue = p_Value as string;
        if (stringValue != null)
        {
          DateTimeOffset result;

          // Only the configured index date format is accepted; an unparsable string returns null.
          if (DateTimeOffset.TryParseExact(stringValue, m_ContentSearchConfigurationSettings.IndexDateFormat(), p_Culture, DateTimeStyles.None, out result))
          {
            returnValue = result;
          }
        }
        else
        {
          System.Nullable<long> longValue = p_Value as System.Nullable<long>;
          if (longValue != null)
          {
            // A long is read as a Windows file time, not as ticks, so it does not round-trip
            // values written by ConvertTo.
            returnValue = DateTimeOffset.FromFileTime((long)longValue);
          }
        }
      }
      s_Logger.TraceExiting("ConvertFrom");
      return returnValue;
    }

    /// <summary>
    /// Converts the specified <see cref="DateTimeOffset"/> to its ticks, as a <see cref="String"/> or an <see cref="Int32"/>.
    /// </summary>
    /// <param name="p_Context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
    /// <param name="p_Culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed. </param>
    /// <param name="p_Value">The Object to convert. </param>
    /// <param name="p_DestinationType">The Type to convert the value parameter to. </param>
    /// <returns>An Object that represents the converted value.</returns>
    public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
    {
      s_Logger.TraceEntering("ConvertTo");

      object returnValue = null;
      
      if (p_Value != null)
      {
        var valueAsDateTime = (DateTimeOffset) p_Value;
        // Ticks ignore the offset, so two instants with different offsets can store the same
        // number.
        var tempValue = valueAsDateTime.Ticks;

        if (p_DestinationType == typeof (string))
        {
          returnValue = tempValue.ToString(CultureInfo.InvariantCulture);
        }
        else if (p_DestinationType == typeof (Int32))
        {
          // The cast is checked, so ticks that do not fit in 32 bits raise an OverflowException.
          returnValue = checked((Int32) tempValue);
        }
      }
      s_Logger.TraceExiting("ConvertTo");
      return returnValue;
    }
  }
}
