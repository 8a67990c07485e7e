/*
 * Contract for reading a named multi-value field from a field dictionary and writing new values
 * back into that dictionary.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Rest.Handlers
{
  public interface IMultiValueFieldHandler
  {
    object[] GetMultiValueFieldValue(string p_FieldName, IDictionary<string, object> p_FieldsDictionary);
    void SetMultiValueFieldValue(string p_FieldName, object[] p_NewValues, IDictionary<string, object> p_FieldsDictionary);
  }
}
