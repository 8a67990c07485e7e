// Stand-in for the host's Sitecore.ContentSearch.VirtualFieldProcessorMap: the configured virtual fields of an index, by field name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.ContentSearch.Linq.Common;

namespace Sitecore.ContentSearch
{
    public class VirtualFieldProcessorMap : IEnumerable<KeyValuePair<string, IVirtualFieldProcessor>>, IFieldQueryTranslatorMap<IFieldQueryTranslator>
    {
        private readonly Dictionary<string, IVirtualFieldProcessor> processors = new Dictionary<string, IVirtualFieldProcessor>(StringComparer.OrdinalIgnoreCase);

        // Config form: <processor fieldName="_content" type="..."/>, added with hint="raw:AddFromConfiguration".
        public void AddFromConfiguration(XmlNode configNode)
        {
            Add(configNode.Attributes["fieldName"].Value, (IVirtualFieldProcessor) Activator.CreateInstance(Factory.GetType(configNode.Attributes["type"].Value)));
        }

        public void Add(string fieldName, IVirtualFieldProcessor processor)
        {
            processors[fieldName] = processor;
        }

        public IFieldQueryTranslator GetTranslator(string fieldName)
        {
            return processors.TryGetValue(fieldName, out var processor) ? processor : null;
        }

        public IEnumerable<IVirtualFieldProcessor> Values => processors.Values;

        public IEnumerator<KeyValuePair<string, IVirtualFieldProcessor>> GetEnumerator() => processors.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
