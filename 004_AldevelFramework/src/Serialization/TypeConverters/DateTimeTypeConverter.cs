/*
 * Handles DateTime requests. A stored long is read as a Java timestamp by DateTimeUtilities.
 * Anything else goes through Convert.ChangeType, which parses strings. The resulting DateTime is
 * written back.
 */
using System;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Serialization.TypeConverters
{
  public class DateTimeTypeConverter : IAbstractCloudObjectTypeConverter
  {
    public bool CanConvert<T>(object p_PropertyValue)
    {
      return typeof(T) == typeof (DateTime);
    }

    public T ConvertTo<T>(object p_PropertyValue)
    {
      if (p_PropertyValue is long)
      {
        return (T) (object) DateTimeUtilities.ConvertFromJavaTimestamp((long) p_PropertyValue);
      }

      return (T) Convert.ChangeType(p_PropertyValue, typeof (DateTime));
    }

    public bool ShouldResetValue()
    {
      return true;
    }
  }
}
