/*
 * Converts values into the form stored in a search index, and converts index values back into
 * requested types. Writing first unwraps indexable id wrappers. It then rewrites strings that
 * match the Sitecore id-list pattern through SitecoreGuidFormatter. Any other value goes to a
 * TypeConverter registered for its runtime type, or is turned into a string if none is registered.
 * Reading tries four steps in order: the value itself if it is already of the destination type, a
 * converter registered for that type, EnumerableConverter, then Convert.ChangeType.
 * MultipleValueSeparator is shared by id-list formatting and by the splitting of stored
 * multi-value strings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Converters;
using Sitecore.Xml;

namespace Aldevel.Framework.Conversion
{
  public class AldevelIndexFieldStorageValueFormatterBase : IAldevelIndexFieldStorageValueFormatter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Used as the set of split characters when a stored string is read as an enumerable, and
    /// passed on to m_GuidFormatter whenever the property is set.
    /// </summary>
    private string m_MultipleValueSeparator;
    private readonly SitecoreGuidFormatter m_GuidFormatter = new SitecoreGuidFormatter();

    public string MultipleValueSeparator
    {
      get { return m_MultipleValueSeparator; }
      set
      {
        m_MultipleValueSeparator = value;
        // Passing the value on keeps id lists written to the index and strings split on read using
        // the same separator; SetSeparator rejects an empty value through its precondition.
        m_GuidFormatter.SetSeparator(value);
      }
    }

    public TypeConverters Converters { get; set; }

    public IAldevelReflectionFactory AldevelReflectionFactory { get; set; }

    /// <summary>
    /// Used only when reading, and only when no converter is registered for the destination type;
    /// while it is null that step is skipped.
    /// </summary>
    public TypeConverter EnumerableConverter { get; set; }

    public AldevelIndexFieldStorageValueFormatterBase():this(new AldevelReflectionFactory())
    {}

    public AldevelIndexFieldStorageValueFormatterBase(IAldevelReflectionFactory p_AldevelReflectionFactory)
    {
      s_Logger.TraceEntering("AldevelIndexFieldStorageValueFormatterBase");
      Precondition.NotNull(p_AldevelReflectionFactory, () => p_AldevelReflectionFactory);

      AldevelReflectionFactory = p_AldevelReflectionFactory;
      // Matches the separator SitecoreGuidFormatter sets in its own constructor, so both start in
      // step without going through the property setter.
      m_MultipleValueSeparator = ";";
      // Starts empty; AddConverter fills it, and callers may replace the whole collection through
      // the Converters property.
      Converters = new TypeConverters();

      s_Logger.TraceExiting("AldevelIndexFieldStorageValueFormatterBase");
    }

    public void AddConverter(XmlNode p_ConfigNode)
    {
      s_Logger.TraceEntering("AddConverter");

      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);


      // The inputType attribute names the type to convert and the type attribute names the
      // TypeConverter class; child param elements, each carrying its own type attribute, become
      // constructor arguments.
      string typeInput = XmlUtil.GetAttribute("inputType", p_ConfigNode),
             typeConverter = XmlUtil.GetAttribute("type", p_ConfigNode);

      Type forType = AldevelReflectionFactory.GetTypeInfo(typeInput);
      // If the input type cannot be resolved or no converter type is given, nothing is registered
      // and only an error is logged; the method does not throw.
      if (forType != null && !string.IsNullOrEmpty(typeConverter))
      {
        s_Logger.Debug("Create TypeConverter args");
        object[] args = AldevelReflectionFactory.CreateListOfInstanceFromXmlNodeList(p_ConfigNode.ChildNodes, "param", "type");

        s_Logger.Debug("Create TypeConverter");
        TypeConverter converter = CreateTypeConverter(typeConverter, args);

        // A null result from the factory leaves Converters unchanged, without any log entry.
        if (converter != null)
        {
          Converters.AddConverter(forType, converter);
        }
      }
      else
      {
        s_Logger.Error("Attribute set incorrect: typeInput({0}) or typeConverter({1}) are null", typeInput, typeConverter);
      }

      s_Logger.TraceExiting("AddConverter");
    }

    private TypeConverter CreateTypeConverter(string p_TypeConverterTypeName, object[] p_ConversionConfigurationArgs)
    {
      s_Logger.TraceEntering("CreateTypeConverter");

      TypeConverter returnValue;
      // An empty argument list selects the parameterless factory overload instead of passing zero
      // arguments.
      if (p_ConversionConfigurationArgs.Length != 0)
      {
        s_Logger.Debug("CreateInstance of type converter with parameters ");
        returnValue = AldevelReflectionFactory.CreateInstanceGeneric<TypeConverter>(p_TypeConverterTypeName, p_ConversionConfigurationArgs);
      }
      else
      {
        s_Logger.Debug("CreateInstance of type converter without parameters ");
        returnValue = AldevelReflectionFactory.CreateInstanceGeneric<TypeConverter>(p_TypeConverterTypeName);
      }

      s_Logger.TraceExiting("CreateTypeConverter");
      return returnValue;
    }

    public object FormatValueForIndexStorage(object p_Value)
    {
      return FormatValueForIndexStorage(p_Value, null, null);
    }

    public object FormatValueForIndexStorage(object p_Value, System.Type p_DestinationType)
    {
      return FormatValueForIndexStorage(p_Value, p_DestinationType, null);
    }

    public object FormatValueForIndexStorage(object p_Value, System.Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext)
    {
      s_Logger.TraceEntering("FormatValueForIndexStorage");

      // Id wrappers are replaced by their inner value before its type is taken, so the converter
      // lookup below uses that inner type.
      object toReturn = GetRealValue(p_Value);

      // A null input, or a wrapper holding null, comes back as null with no conversion.
      if (toReturn != null)
      {
        // getting the type and the string representation of this value
        var originalValue = toReturn.ToString();
        var originalValueType = toReturn.GetType();

        s_Logger.Debug("Initial value = {0} ; Type : {1}", toReturn, originalValueType);

        // Only plain strings are tested against the id-list pattern. For example,
        // "{AAAAAAAA-BBBB-CCCC-DDDD-EEEEEEEEEEEE}" becomes "aaaaaaaabbbbccccddddeeeeeeeeeeee".
        // Several ids joined by pipes come out joined by the separator instead.
        if (originalValueType == typeof (string) && m_GuidFormatter.IsGuidList(originalValue))
        {
          toReturn = m_GuidFormatter.FormatToValidGuidList(originalValue);
        }
        else
        {
          // The lookup uses the value's runtime type, not p_DestinationType.
          TypeConverter converter = Converters.GetTypeConverter(originalValueType);
          if (converter == null)
          {
            s_Logger.Debug("TypeConverter is null. Returning value to string.");
            toReturn = originalValue;
          }
          else
          {
            if (p_DestinationType == null)
            {
              // With no destination type the converter's string form is stored, using the
              // invariant culture so output does not depend on the server's culture settings.
              toReturn = converter.ConvertToString(p_DescriptorContext, CultureInfo.InvariantCulture, toReturn);
            }
            else
            {
              if (converter.CanConvertTo(p_DescriptorContext, p_DestinationType))
              {
                toReturn = converter.ConvertTo(p_DescriptorContext, CultureInfo.InvariantCulture, toReturn, p_DestinationType);
              }
              else
              {
                // When the converter cannot produce the requested type, its string form is used
                // instead of failing.
                toReturn = converter.ConvertToString(p_DescriptorContext, CultureInfo.InvariantCulture, toReturn);
              }
            }
          }
        }

        s_Logger.Debug("Converted Value = {0}", toReturn);
      }

      s_Logger.TraceExiting("FormatValueForIndexStorage");

      return toReturn;
    }

    private object GetRealValue(object p_Value)
    {
      s_Logger.TraceEntering("GetRealValue");

      var toReturn = p_Value;
      // IIndexableId is checked first, so a value implementing both interfaces yields its
      // IIndexableId value.
      if (p_Value is IIndexableId)
      {
        s_Logger.Debug("TypeConverter is null and Object value is IIndexableId");
        toReturn = ((IIndexableId) p_Value).Value;
      }
      else
      {
        if (p_Value is IIndexableUniqueId)
        {
          s_Logger.Debug("TypeConverter is null and Object value is IIndexableUniqueId");
          toReturn = ((IIndexableUniqueId) p_Value).Value;
        }
      }
      s_Logger.TraceExiting("GetRealValue");
      return toReturn;
    }

    /// <summary>
    /// Reads a value from the index and converts it to the specified value type.
    /// </summary>
    /// <param name="p_IndexValue">The index value.</param>
    /// <param name="p_DestinationType">Destination type of the converted value.</param>
    /// <returns>The converted value.</returns>
    public object ReadFromIndexStorage(object p_IndexValue, System.Type p_DestinationType)
    {
      return ReadFromIndexStorage(p_IndexValue, p_DestinationType, null);
    }

    /// <summary>
    /// Reads a value from the index and converts it to the specified value type.
    /// </summary>
    /// <param name="p_IndexValue">The index value.</param>
    /// <param name="p_DestinationType">Destination type of the converted value.</param>
    /// <param name="p_Context">The context of the current conversion.</param>
    /// <returns>The converted value.</returns>
    public object ReadFromIndexStorage(object p_IndexValue, System.Type p_DestinationType, ITypeDescriptorContext p_Context)
    {
      s_Logger.TraceEntering("ReadFromIndexStorage");

      // Both arguments are required, so a null stored value cannot be read back here; an empty
      // string can, and becomes null in the native step.
      Precondition.NotNull(p_IndexValue, () => p_IndexValue);
      Precondition.NotNull(p_DestinationType, () => p_DestinationType);

      object toReturn = null;

      // Values already assignable to the destination type are returned as they are, and no
      // converter is consulted.
      if (p_DestinationType.IsInstanceOfType(p_IndexValue))
      {
        return p_IndexValue;
      }
      try
      {
        // A converter registered for the destination type takes priority over the enumerable and
        // native steps, and its ConvertFrom receives the raw index value.
        TypeConverter converter = Converters.GetTypeConverter(p_DestinationType);
        if (converter != null)
        {
          toReturn = converter.ConvertFrom(p_Context, CultureInfo.InvariantCulture, p_IndexValue);
        }
        else
        {
          toReturn = ConvertObjectAsEnumerable(p_IndexValue, p_DestinationType, p_Context);
          // Null means the enumerable step did not apply or produced null. The native step then
          // maps an empty string to null and otherwise uses Convert.ChangeType, for example "42"
          // to int.
          if (toReturn == null)
          {
            // Native conversion between strings and value types
            toReturn = p_IndexValue.Equals("") ? null : Convert.ChangeType(p_IndexValue, p_DestinationType);
          }
        }
      }
      catch (InvalidCastException ex)
      {
        // Only InvalidCastException is wrapped with both type names added; other exceptions, such
        // as FormatException from Convert.ChangeType on "abc" to int, pass through unchanged.
        throw new InvalidCastException(String.Format("Could not convert value of type {0} to destination type {1} : {2}", p_IndexValue.GetType().FullName, p_DestinationType.FullName, ex.Message), ex);
      }

      s_Logger.TraceExiting("ReadFromIndexStorage");
      return toReturn;
    }

    private object ConvertObjectAsEnumerable(object p_IndexValue, Type p_DestinationType, ITypeDescriptorContext p_Context)
    {
      object toReturn = null;

      // The converter must exist and must accept the destination type; otherwise null is returned
      // and the caller falls back to the native conversion.
      if (EnumerableConverter != null && EnumerableConverter.CanConvertTo(p_Context, p_DestinationType))
      {
        // A string is not treated as enumerable here, even though it implements IEnumerable.
        if (IsAnEnumerableObject(p_IndexValue))
        {
          toReturn = EnumerableConverter.ConvertTo(p_Context, CultureInfo.InvariantCulture, p_IndexValue, p_DestinationType);
        }
        else
        {
          // If the casting cannot be done because p_IndexValue is not an enumerable, as a last resort attempt, we try to cast as a string array
          if (p_DestinationType != typeof (string))
          {
            // For a string destination nothing is returned, which leaves the value to the native
            // conversion.
            toReturn = ConvertObjectAsString(p_IndexValue, p_DestinationType, p_Context);
          }
        }
      }

      return toReturn;
    }

    private object ConvertObjectAsString(object p_IndexValue, Type p_DestinationType, ITypeDescriptorContext p_Context)
    {
      var toSplit = p_IndexValue as string;
      // A string is split on every character of the separator with empty pieces dropped, so "a;;b"
      // gives "a" and "b". Any other non-enumerable value becomes a one-element array.
      var strings = toSplit == null ? new[] {p_IndexValue} : toSplit.Split(m_MultipleValueSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
      var values = strings;

      return EnumerableConverter.ConvertTo(p_Context, CultureInfo.InvariantCulture, values, p_DestinationType);
    }

    /// <summary>
    /// Checks if the type of a passed value is enumerable.
    /// </summary>
    /// <param name="p_Value">The value.</param>
    /// <returns>True if the value is enumerable. Otherwise, false.</returns>
    private bool IsAnEnumerableObject(object p_Value)
    {
      // Excluding strings sends a single stored string to splitting instead of enumerating it
      // character by character.
      return p_Value is IEnumerable && !(p_Value is String);
    }
  }
}
