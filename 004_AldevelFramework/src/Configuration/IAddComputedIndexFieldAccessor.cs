/*
 * Adds a computed index field, described by an XmlNode, to a Sitecore ProviderIndexConfiguration.
 */
using System.Xml;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Configuration
{
    public interface IAddComputedIndexFieldAccessor
    {
        void Add(ProviderIndexConfiguration p_Configuration, XmlNode p_Node);
    }
}
