/*
 * Writes a string-to-string dictionary as a JavaScript object string through an injected writer,
 * and returns an empty string for an empty dictionary or any other value.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Serialization;
using System.Collections.Generic;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class StringDictionaryAsJsonSerializer : IPropertySerializer
  {
    private readonly IJavaScriptWriter<IDictionary<string, string>> m_JavaScriptWriter;

    /// <summary>
    /// This constructor gets the writer from the static service fetcher, so the serializer can be
    /// created without arguments.
    /// </summary>
    public StringDictionaryAsJsonSerializer()
      : this(StaticComponentsServiceFetcher.GetService<IJavaScriptWriter<IDictionary<string, string>>>())
    {
      // Nothing to do.
    }

    public StringDictionaryAsJsonSerializer(IJavaScriptWriter<IDictionary<string, string>> p_JavaScriptWriter)
    {
      Precondition.NotNull(p_JavaScriptWriter, () => () => p_JavaScriptWriter);

      m_JavaScriptWriter = p_JavaScriptWriter;
    }

    public string Serialize(dynamic p_Value)
    {
      return IsNonEmptyDictionary(p_Value)
        ? m_JavaScriptWriter.GetJavaScriptObject(p_Value)
        : "";
    }

    private bool IsNonEmptyDictionary(object p_Value)
    {
      // Null and any value that is not a string-to-string dictionary fail this cast, so they count
      // as empty.
      var realPropertyValue = p_Value as IDictionary<string, string>;
      return realPropertyValue != null && realPropertyValue.Count > 0;
    }
  }
}
