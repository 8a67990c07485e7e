// Stand-in for the host's Sitecore.ContentSearch.ProviderIndexConfiguration: the configuration an index provider reads, created from a config node.
using System.Xml;

namespace Sitecore.ContentSearch
{
    public class ProviderIndexConfiguration
    {
        public IDocumentBuilderOptions DocumentOptions { get; set; }

        public IFieldMap FieldMap { get; set; }

        public IIndexFieldStorageValueFormatter IndexFieldStorageValueFormatter { get; set; }

        public virtual void AddComputedIndexField(XmlNode configNode)
        {
            DocumentOptions.AddComputedIndexField(configNode);
        }
    }
}
