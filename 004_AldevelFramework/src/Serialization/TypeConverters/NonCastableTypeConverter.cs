/*
 * Handles values not already of type T through Convert.ChangeType, which needs IConvertible; for
 * example, the string "42" becomes the int 42. ShouldResetValue reports false.
 */
using System;
namespace Aldevel.Framework.Serialization.TypeConverters
{
    public class NonCastableTypeConverter : IAbstractCloudObjectTypeConverter
    {
        public bool CanConvert<T>(object p_PropertyValue)
        {
            return !(p_PropertyValue is T);
        }
        public T ConvertTo<T>(object p_PropertyValue)
        {
            return (T)Convert.ChangeType(p_PropertyValue, typeof(T));
        }

        public bool ShouldResetValue()
        {
            return false;
        }
    }
}
