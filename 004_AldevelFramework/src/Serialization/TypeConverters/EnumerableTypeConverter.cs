/*
 * Converts sequence property values to a requested type T. Call CanConvert first, since ConvertTo
 * assumes the value is an IEnumerable<object>. A List<string> target is built directly, any other
 * target goes through ConvertElements<T>, and ShouldResetValue reports true.
 */
using Aldevel.Framework.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Aldevel.Framework.Serialization.TypeConverters
{
    public class EnumerableTypeConverter : IAbstractCloudObjectTypeConverter
    {
        public bool CanConvert<T>(object p_PropertyValue)
        {
            return IsAListOfString<T>(p_PropertyValue) || IsAComplexEnumerable<T>(p_PropertyValue);
        }
        public T ConvertTo<T>(object p_PropertyValue)
        {
            if (IsAListOfString<T>(p_PropertyValue))
            {
                // Each element is cast to string, so a non-string element throws
                // InvalidCastException. For example, a string[] {"a","b"} becomes a new two-item
                // list.
                return (T)Convert.ChangeType((p_PropertyValue as IEnumerable<object>).Cast<string>().ToList(), typeof(T));
            }
            return (p_PropertyValue as IEnumerable<object>).ConvertElements<T>();
        }

        public bool ShouldResetValue()
        {
            return true;
        }

        private static bool IsAComplexEnumerable<T>(object p_PropertyValue)
        {
            // Only sequences of reference types match IEnumerable<object>, so a List<int> does
            // not.
            return p_PropertyValue is IEnumerable<object> && IsConvertingToDifferentType<T>(p_PropertyValue);
        }
        private static bool IsConvertingToDifferentType<T>(object p_PropertyValue)
        {
            return !(p_PropertyValue is T);
        }
        private static bool IsAListOfString<T>(object p_PropertyValue)
        {
            // Unlike the complex case, values that are already a List<string> are not excluded
            // here, so they are copied.
            return p_PropertyValue is IEnumerable<object>
                && typeof(T) == typeof(List<string>);
        }
    }
}
