// Stand-in for the host's Sitecore.ContentSearch.Converters.TypeConverters: the type converters an index formatter uses, by value type.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sitecore.ContentSearch.Converters
{
    public class TypeConverters
    {
        private readonly Dictionary<Type, TypeConverter> m_Converters = new Dictionary<Type, TypeConverter>();

        public void AddConverter(Type type, TypeConverter converter)
        {
            m_Converters[type] = converter;
        }

        public TypeConverter GetTypeConverter(Type type)
        {
            TypeConverter converter;
            return type != null && m_Converters.TryGetValue(type, out converter) ? converter : null;
        }
    }
}
