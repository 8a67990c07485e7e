/*
 * Adds a computed index field, described by an XML node, straight to a search provider's index
 * configuration once both arguments are checked for null.
 */
using System.Xml;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Configuration
{
    public class AddComputedIndexFieldAccessor : IAddComputedIndexFieldAccessor
    {
        public void Add(ProviderIndexConfiguration p_Configuration, XmlNode p_Node)
        {
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_Node, () => p_Node);

            p_Configuration.AddComputedIndexField(p_Node);
        }
    }
}
