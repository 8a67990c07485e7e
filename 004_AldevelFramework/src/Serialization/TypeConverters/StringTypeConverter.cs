/*
 * Turns a value into a string whenever T is string, deciding by T alone. Convert.ChangeType relies
 * on IConvertible, so the int 5 becomes "5". ShouldResetValue reports true.
 */
using System;
namespace Aldevel.Framework.Serialization.TypeConverters
{
    public class StringTypeConverter : IAbstractCloudObjectTypeConverter
    {
        public bool CanConvert<T>(object p_PropertyValue)
        {
            return typeof(T) == typeof(string);
        }


        public T ConvertTo<T>(object p_PropertyValue)
        {
            return (T)Convert.ChangeType(p_PropertyValue, typeof(string));
        }

        public bool ShouldResetValue()
        {
            return true;
        }
    }
}
