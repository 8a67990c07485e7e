/*
 * Turns an instance of T into a JavaScript object literal string. A subclass chooses the object to
 * serialize, and a single JavaScriptSerializer turns it into JSON. A regex then spaces out commas
 * and colons that follow a closing quote. If OnAfterObjectIsSerialized returns code, the JSON is
 * wrapped in a function that runs that code against it. Converters passed to RegisterConverters
 * are adapted to JavaScriptConverter and added to that shared serializer, so they apply to every
 * later GetJavaScriptObject call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Serialization;

namespace Aldevel.UI.Components.Models
{
  public abstract class BaseJavaScriptWriter<T> : IJavaScriptWriter<T>
  {
    /// <summary>
    /// Matches one character that is not a backslash, then a double quote, then a comma or colon;
    /// the replacement puts a space on each side of the separator, so {"a":"b","c":1} becomes {"a"
    /// : "b" , "c" : 1}.
    /// </summary>
    private const String SPACE_INSERTION_OPPORTUNITY_MATCHING_PATTERN = "([^\\\\]\")(,|:)";
    private const String SPACE_INSERTION_OPPORTUNITY_REPLACEMENT_PATTERN = "$1 $2 ";

    private readonly JavaScriptSerializer m_Serializer;

    protected abstract Object GetObjectToSerialize(T p_Instance);

    protected BaseJavaScriptWriter()
    {
      m_Serializer = new JavaScriptSerializer();
    }

    public String GetJavaScriptObject(T p_Instance)
    {
      Precondition.NotNull(p_Instance, () => p_Instance);

      String objectString = m_Serializer.Serialize(GetObjectToSerialize(p_Instance));
      // The custom code is taken before the regex runs, so the spacing rewrite only ever touches
      // the serialized JSON, never the subclass's script.
      String afterSerializeCustomCode = OnAfterObjectIsSerialized(p_Instance);

      // This extra step is in order to guarantee that json object returned is supported by the new search-ui typecheck
      // Unfortunately, we don't have access to the serialize code of the JavaScriptSerializer
      // JavaScriptSerializer.cs => static void SerializeValue(...)

      // Should be safe to fetch all and replace all occurrences of ( "),  )   or   ("<space> )
      objectString = Regex.Replace(objectString, SPACE_INSERTION_OPPORTUNITY_MATCHING_PATTERN, SPACE_INSERTION_OPPORTUNITY_REPLACEMENT_PATTERN);

      String javascriptString = objectString;

      if (!String.IsNullOrWhiteSpace(afterSerializeCustomCode))
      {
        // The doubled braces are String.Format escapes for literal braces, and .call binds this to
        // the object literal, so the custom code runs with this as the serialized object and the
        // whole expression evaluates to that object.
        javascriptString = String.Format("(function(obj) {{ {0}; return this; }}.call({1}))", afterSerializeCustomCode, objectString);
      }

      return javascriptString;
    }

    protected String FormatDate(DateTime p_Date)
    {
      // Only the pattern is applied, with no conversion to UTC: milliseconds are always written as
      // 000 and the Z is appended as literal text.
      return p_Date.ToString("yyyy-MM-dd@HH:mm:ss.000Z");
    }

    protected virtual String OnAfterObjectIsSerialized(T p_Instance)
    {
      return "";
    }

    public void RegisterConverters(params IJavaScriptWriterTypeConverter[] p_Converters)
    {
      // The cast makes this call bind to the IEnumerable overload instead of recursing into
      // itself.
      RegisterConverters((IEnumerable<IJavaScriptWriterTypeConverter>) p_Converters);
    }

    public void RegisterConverters(IEnumerable<IJavaScriptWriterTypeConverter> p_Converters)
    {
      Precondition.NotNull(p_Converters, () => p_Converters);

      // An empty sequence registers nothing on the serializer.
      if (p_Converters.Any())
      {
        m_Serializer.RegisterConverters(p_Converters.Select(converter => new TypeConverterWrapper(converter)));
      }
    }

    /// <summary>
    /// Adapts an IJavaScriptWriterTypeConverter to JavaScriptSerializer's converter model; only
    /// serialization is supported, since this writer never reads JSON back.
    /// </summary>
    private class TypeConverterWrapper : JavaScriptConverter
    {
      private readonly IJavaScriptWriterTypeConverter m_Converter;

      public override IEnumerable<Type> SupportedTypes
      {
        get
        {
          return m_Converter.SupportedTypes;
        }
      }

      public TypeConverterWrapper(IJavaScriptWriterTypeConverter p_Converter)
      {
        Precondition.NotNull(p_Converter, () => p_Converter);
        m_Converter = p_Converter;
      }

      public override object Deserialize(IDictionary<string, object> p_Dictionary, Type p_Type, JavaScriptSerializer p_Serializer)
      {
        throw new NotSupportedException();
      }

      public override IDictionary<string, object> Serialize(object p_Obj, JavaScriptSerializer p_Serializer)
      {
        return m_Converter.Serialize(p_Obj);
      }
    }
  }
}
