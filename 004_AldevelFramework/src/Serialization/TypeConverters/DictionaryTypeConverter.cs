/*
 * Used when a Dictionary<string, object> is stored but T is another type. T needs a public
 * constructor taking that dictionary, or Activator throws. The new instance is written back.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Serialization.TypeConverters
{
  public class DictionaryTypeConverter : IAbstractCloudObjectTypeConverter
  {
    public bool CanConvert<T>(object p_PropertyValue)
    {
      return p_PropertyValue is Dictionary<string, object> && !(p_PropertyValue is T);
    }

    public T ConvertTo<T>(object p_PropertyValue)
    {
      return(T)Activator.CreateInstance(typeof(T), new[] { p_PropertyValue });
    }

    public bool ShouldResetValue()
    {
      return true;
    }
  }
}
