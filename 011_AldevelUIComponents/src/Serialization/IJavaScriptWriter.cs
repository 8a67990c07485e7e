/*
 * Declares a writer that turns an instance into a JavaScript object string, helped by registered
 * converters that each report their supported types and serialize instances into name-value
 * dictionaries.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.Serialization
{
  public interface IJavaScriptWriterTypeConverter
  {
    IEnumerable<System.Type> SupportedTypes { get; }
    IDictionary<string, object> Serialize(object p_Instance);
  }

  public interface IJavaScriptWriter<in T>
  {
    string GetJavaScriptObject(T p_Instance);

    void RegisterConverters(IEnumerable<IJavaScriptWriterTypeConverter> p_Converters);

    void RegisterConverters(params IJavaScriptWriterTypeConverter[] p_Converters);
  }
}
