// Stand-in for the host's Sitecore.ContentSearch.AbstractSearchFieldConfiguration: how one field or field type is indexed.
using System.Collections.Generic;
using System.Xml;

namespace Sitecore.ContentSearch
{
    public class AbstractSearchFieldConfiguration
    {
        public AbstractSearchFieldConfiguration(string fieldName, string fieldTypeKey, string fieldTypeName, IDictionary<string, string> attributes, XmlNode configNode)
        {
            FieldName = fieldName;
            FieldTypeKey = fieldTypeKey;
            FieldTypeName = fieldTypeName;
            Attributes = attributes ?? new Dictionary<string, string>();
            ConfigNode = configNode;
        }

        public string FieldName { get; }

        public string FieldTypeKey { get; }

        public string FieldTypeName { get; }

        public IDictionary<string, string> Attributes { get; }

        public XmlNode ConfigNode { get; }
    }
}
