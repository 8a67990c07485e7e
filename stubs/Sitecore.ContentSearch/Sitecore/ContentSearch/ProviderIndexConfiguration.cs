// Stand-in for the host's Sitecore.ContentSearch.ProviderIndexConfiguration: the configuration an index provider reads, created from a config node.
using System.Xml;

namespace Sitecore.ContentSearch
{
    public class ProviderIndexConfiguration
    {
        public IDocumentBuilderOptions DocumentOptions { get; set; }

        public IFieldMap FieldMap { get; set; }

        public IIndexFieldStorageValueFormatter IndexFieldStorageValueFormatter { get; set; }

        public FieldReaders.FieldReaderMap FieldReaders { get; set; } = new FieldReaders.FieldReaderMap();

        public VirtualFieldProcessorMap VirtualFieldProcessors { get; set; } = new VirtualFieldProcessorMap();

        // The newer hosts' name of the same map.
        public VirtualFieldProcessorMap VirtualFields { get => VirtualFieldProcessors; set => VirtualFieldProcessors = value; }

        public virtual void AddComputedIndexField(XmlNode configNode)
        {
            DocumentOptions.AddComputedIndexField(configNode);
        }
    }
}
