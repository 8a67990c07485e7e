/*
 * Base for typed views over deserialized JSON objects held as string-keyed dictionaries.
 * Subclasses read entries through ReadAs and ReadListAs and write through the indexer. Nested
 * object and list values are wrapped on demand, and the wrapper or the empty list created is
 * stored back under its key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class JsonDictionaryWrapper : DictionaryWrapper<string, object>
  {
    // Constructors ------------------------------------------------------------
    public JsonDictionaryWrapper(IDictionary<string, object> p_Content) : base(p_Content as IDictionary)
    {
    }
    
    // Overrides ---------------------------------------------------------------
    protected override string ConvertKey(object p_InnerKey)
    {
      // A key that is not a string converts to null.
      return p_InnerKey as string;
    }

    protected override object ConvertValue(object p_InnerValue)
    {
      return p_InnerValue;
    }

    // Protected methods -------------------------------------------------------
    protected T ReadAs<T>(string p_Key)
    {
      T result = default(T);

      object value;
      // A value of exactly the requested type is returned as is; anything else, including a
      // missing key, gives default. For example, "modifier" holding int 3 reads as 3, while a
      // missing key reads as 0 for int or null for string.
      if (TryGetValue(p_Key, out value) && value is T)
      {
        result = (T)value;
      }
      else if (typeof(T).IsSubclassOf(typeof(JsonDictionaryWrapper)))
      {
        // A nested raw dictionary is wrapped and written back, so later reads take the first
        // branch and return the same instance. A non-dictionary value becomes null and is stored
        // as null.
        result = ReadAs<T>(value as IDictionary<string, object>);
        this[p_Key] = result;
      }

      return result;
    }
    
    protected T ReadAs<T>(IDictionary<string, object> p_Content)
    {
      T result = default(T);

      if (p_Content != null)
      {
        // T needs a public constructor taking IDictionary<string, object>, which each wrapper here
        // declares.
        result = (T)Activator.CreateInstance(typeof(T), p_Content);
      }

      return result;
    }

    protected T ReadListAs<T>(string p_Key, Func<IList, T> p_CreateListWrapperDelegate)
    {
      object listObject;

      // Sometimes people have a list with no value, in this case, replace the
      // null value with an empty list wrapper.
      if (!this.TryGetValue(p_Key, out listObject) || listObject == null)
      {
        listObject = new ArrayList();
        this[p_Key] = listObject;
      }

      // A stored value that is not an IList reaches the delegate as null.
      return p_CreateListWrapperDelegate(listObject as IList);
    }
  }
}
