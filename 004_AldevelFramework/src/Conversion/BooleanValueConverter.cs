using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Conversion
{

  /// <summary>
  /// This class is responsible for converting .Net Boolean into 0 or 1 to support XML custom fields.
  /// </summary>
  public class BooleanValueConverter : TypeConverter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// This method asks the <see cref="BooleanValueConverter"/> if it can convert from the <c>p_SourceType</c> to a <see cref="Boolean"/>.
    /// If it can't, the method calls the base TypeConverter implementation.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_SourceType">A Type that represents the type you want to convert from</param>
    /// <returns>A bool indicating if the type descriptor can convert from a Type </returns>
    public override bool CanConvertFrom(ITypeDescriptorContext p_Context, Type p_SourceType)
    {
      s_Logger.TraceEntering("CanConvertFrom");

      bool returnValue = true;

      if (p_SourceType != typeof (bool) && p_SourceType != typeof (string))
      {
        returnValue = base.CanConvertFrom(p_Context, p_SourceType);
      }

      s_Logger.TraceExiting("CanConvertFrom");
      return returnValue;
    }

    /// <summary>
    /// This method asks the <see cref="BooleanValueConverter"/> if it can convert to the <c>p_DestinationType</c> from a <see cref="Boolean"/>.
    /// If it can't, the method calls the base TypeConverter implementation.
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context </param>
    /// <param name="p_DestinationType">A Type that represents the type you want to convert to</param>
    /// <returns>A bool indicating if the type descriptor can convert to a Type </returns>
    public override bool CanConvertTo(ITypeDescriptorContext p_Context, Type p_DestinationType)
    {
      s_Logger.TraceEntering("CanConvertTo");

      bool returnValue = true;

      if (p_DestinationType != typeof (string))
      {
        returnValue = base.CanConvertTo(p_Context, p_DestinationType);
      }

      s_Logger.TraceExiting("CanConvertTo");
      return returnValue;
    }

    /// <summary>
    /// Converts the specified value object to a Boolean object. 
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context. </param>
    /// <param name="p_Culture">A CultureInfo. If null is passed, the current culture is assumed. </param>
    /// <param name="p_Value">The Object to convert. </param>
    /// <returns>An Object that represents the converted value. </returns>
    public override object ConvertFrom(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value)
    {
      s_Logger.TraceEntering("ConvertFrom");

      // Any other input, including "0", "false" or "yes", reads as false. A null value throws.
      bool returnValue = p_Value.Equals("1") || p_Value.ToString().Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase);

      s_Logger.TraceExiting("ConvertFrom");

      return returnValue;
    }

    /// <summary>
    /// Converts the specified Boolean to the string "1" or "0". 
    /// </summary>
    /// <param name="p_Context">An ITypeDescriptorContext that provides a format context. </param>
    /// <param name="p_Culture">A CultureInfo. If null is passed, the current culture is assumed. </param>
    /// <param name="p_Value">The Object to convert. </param>
    /// <param name="p_DestinationType">The Type to convert the value parameter to. </param>
    /// <returns>An Object that represents the converted value. </returns>
    public override object ConvertTo(ITypeDescriptorContext p_Context, CultureInfo p_Culture, object p_Value, Type p_DestinationType)
    {
      s_Logger.TraceEntering("ConvertTo");

      // Casts without checking; a non-bool value throws InvalidCastException.
      string returnValue =  (bool)p_Value ? "1" : "0";

      s_Logger.TraceExiting("ConvertTo");
      return returnValue;
    }
  }
}
