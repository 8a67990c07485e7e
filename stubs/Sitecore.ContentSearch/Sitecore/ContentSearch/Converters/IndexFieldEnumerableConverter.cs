// Stand-in for the host's Sitecore.ContentSearch.Converters.IndexFieldEnumerableConverter: converts stored multi-values to arrays or lists, each element through the index formatter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Sitecore.ContentSearch.Converters
{
    public class IndexFieldEnumerableConverter : TypeConverter
    {
        private readonly IIndexFieldStorageValueFormatter m_Formatter;

        public IndexFieldEnumerableConverter(IIndexFieldStorageValueFormatter formatter)
        {
            m_Formatter = formatter;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return GetElementType(destinationType) != null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var elementType = GetElementType(destinationType);
            var fieldName = (context as IndexFieldConverterContext)?.FieldName;
            var source = value as IEnumerable ?? new[] { value };
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var element in source)
            {
                list.Add(elementType.IsInstanceOfType(element) ? element : m_Formatter.ReadFromIndexStorage(element, fieldName, elementType));
            }
            if (destinationType.IsArray)
            {
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return list;
        }

        private static Type GetElementType(Type type)
        {
            if (type == null || type == typeof(string))
            {
                return null;
            }
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            var elementType = enumerable?.GetGenericArguments()[0];
            return elementType != null && type.IsAssignableFrom(typeof(List<>).MakeGenericType(elementType)) ? elementType : null;
        }
    }
}
