// Stand-in for the host's Sitecore.ContentSearch.Converters.IndexFieldStorageValueFormatter: the configurable formatter of index values, converting through its type converters.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace Sitecore.ContentSearch.Converters
{
    public class IndexFieldStorageValueFormatter : IIndexFieldStorageValueFormatter
    {
        public TypeConverters Converters { get; } = new TypeConverters();

        // The config node names the value type in "inputType" and the converter type in "type".
        public virtual void AddConverter(XmlNode configNode)
        {
            var inputType = Type.GetType(configNode.Attributes["inputType"].Value, true);
            Converters.AddConverter(inputType, (TypeConverter)Activator.CreateInstance(Type.GetType(configNode.Attributes["type"].Value, true)));
        }

        public virtual object FormatValueForIndexStorage(object value, string fieldName)
        {
            if (value == null)
            {
                return null;
            }
            var converter = Converters.GetTypeConverter(value.GetType());
            return converter != null ? converter.ConvertToString(new IndexFieldConverterContext(fieldName), CultureInfo.InvariantCulture, value) : value;
        }

        public virtual object ReadFromIndexStorage(object indexValue, string fieldName, Type destinationType)
        {
            if (indexValue == null || destinationType.IsInstanceOfType(indexValue))
            {
                return indexValue;
            }
            var converter = Converters.GetTypeConverter(destinationType);
            return converter != null
                ? converter.ConvertFrom(new IndexFieldConverterContext(fieldName), CultureInfo.InvariantCulture, indexValue)
                : Convert.ChangeType(indexValue, destinationType, CultureInfo.InvariantCulture);
        }
    }
}
