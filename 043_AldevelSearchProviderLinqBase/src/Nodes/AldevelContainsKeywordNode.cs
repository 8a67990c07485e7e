using System;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Contains keyword node used by the <see cref="ContainsMethod"/> in Aldevel.
  /// </summary>
  public class AldevelContainsKeywordNode : BinaryNode
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelContainsKeywordNode"/> class.
    /// </summary>
    /// <param name="p_LeftNode">The left node.</param>
    /// <param name="p_RightNode">The right node.</param>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public AldevelContainsKeywordNode( QueryNode p_LeftNode, QueryNode p_RightNode ) : 
      base( p_LeftNode, p_RightNode, AldevelNodeTypeEnum.ContainsKeyword )
    {
    }
  }
}
