/*
 * Turns a property value into a JavaScript object string by passing it to an injected writer for
 * string-keyed dictionaries. That writer comes from the static service fetcher or from the caller,
 * and a null writer is rejected.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Serialization;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  public class DictionaryAsJsonSerializer : IPropertySerializer
  {
    private readonly IJavaScriptWriter<IDictionary<string, object>> m_JavaScriptWriter;

    public DictionaryAsJsonSerializer() : this(StaticComponentsServiceFetcher.GetService<IJavaScriptWriter<IDictionary<string, object>>>())
    {
    }

    public DictionaryAsJsonSerializer(IJavaScriptWriter<IDictionary<string, object>> p_JavaScriptWriter)
    {
      Precondition.NotNull(p_JavaScriptWriter, () => () => p_JavaScriptWriter);
      m_JavaScriptWriter = p_JavaScriptWriter;
    }

    public string Serialize(dynamic p_Value)
    {
      // p_Value is dynamic, so this call is bound at run time, and a value that cannot convert to
      // the writer's dictionary type fails then.
      return m_JavaScriptWriter.GetJavaScriptObject(p_Value);
    }
  }
}
