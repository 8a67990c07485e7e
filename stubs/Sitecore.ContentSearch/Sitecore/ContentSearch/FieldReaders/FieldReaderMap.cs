// Stand-in for the host's Sitecore.ContentSearch.FieldReaders.FieldReaderMap: the configured reader of each field type.
using System;
using System.Collections.Generic;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.ContentSearch.FieldReaders
{
    public class FieldReaderMap
    {
        private readonly Dictionary<string, FieldReader> readers = new Dictionary<string, FieldReader>(StringComparer.OrdinalIgnoreCase);

        // Config form: <mapFieldByTypeName hint="raw:AddFieldReaderByFieldTypeName"><fieldReader fieldTypeName="date|datetime" fieldReaderType="..."/></...>
        public void AddFieldReaderByFieldTypeName(XmlNode configNode)
        {
            var reader = (FieldReader) Activator.CreateInstance(Factory.GetType(configNode.Attributes["fieldReaderType"].Value));
            foreach (string typeName in configNode.Attributes["fieldTypeName"].Value.Split('|'))
            {
                reader.FieldTypeName = typeName.Trim();
                readers[typeName.Trim()] = reader;
            }
        }

        public void AddFieldReader(string fieldTypeName, FieldReader reader)
        {
            readers[fieldTypeName] = reader;
        }

        public FieldReader GetFieldReader(IIndexableDataField field)
        {
            return field.TypeKey != null && readers.TryGetValue(field.TypeKey, out var reader) ? reader : new DefaultFieldReader();
        }
    }
}
