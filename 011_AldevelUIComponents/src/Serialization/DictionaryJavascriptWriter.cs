/*
 * Serializes dictionaries through the base JavaScript writer, passing the dictionary itself
 * unchanged as the object to serialize.
 */
using Aldevel.UI.Components.Models;
using System.Collections.Generic;

namespace Aldevel.UI.Components.Serialization
{
    public class DictionaryJavascriptWriter<TKey, TValue> : BaseJavaScriptWriter<IDictionary<TKey, TValue>>
    {
        protected override object GetObjectToSerialize(IDictionary<TKey, TValue> p_Instance)
        {
            return p_Instance;
        }
    }
}
