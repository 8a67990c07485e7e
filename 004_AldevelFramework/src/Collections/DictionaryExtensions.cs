using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Collections
{
  public static class DictionaryExtensions
  {
    public static void ForEach<TKey, TValue>(this IDictionary<TKey, TValue> p_Dictionary, Action<KeyValuePair<TKey, TValue>> p_Action)
    {
      foreach (var item in p_Dictionary)
      {
        p_Action.Invoke(item);
      }
    }

    /// <summary>
    /// Returns false when the key is missing, but throws when the value has another type; a stored
    /// null is returned as the value when the requested type accepts null.
    /// </summary>
    public static bool TryGetValue<TKey, TType>(this IDictionary<TKey, object> p_Dictionary, TKey p_Key, out TType p_Value)
    {
      if (p_Dictionary.TryGetValue(p_Key, out object value))
      {
        if (value is TType || (value == null && default(TType) == null))
        {
          p_Value = (TType)value;
          return true;
        }

        throw new ArgumentException($"A value for key {p_Key} was found, but it does not have the expected type: {value.GetType().Name}.");
      }

      p_Value = default(TType);
      return false;
    }
  }
}
