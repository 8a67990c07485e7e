/*
 * Adds a computed index field to a provider index configuration from an XML node: both arguments
 * are checked for null, then the node goes to the configuration's document options.
 */
using System.Linq.Expressions;
using System.Xml;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

using Sitecore.Xml;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  public class AddComputedIndexFieldAccessor : IAddComputedIndexFieldAccessor
  {
    public void Add(ProviderIndexConfiguration p_Configuration, XmlNode p_Node)
    {
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_Node, () => p_Node);
      p_Configuration.DocumentOptions.AddComputedIndexField(p_Node);
    }
  }
}
