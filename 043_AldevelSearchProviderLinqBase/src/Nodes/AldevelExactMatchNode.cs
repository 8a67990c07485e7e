using System;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Exact match node used by the <see cref="ExactMatchMethod"/> in Aldevel.
  /// </summary>
  public class AldevelExactMatchNode : BinaryNode
  {
    /// <summary>
    /// Binary node whose left and right sides keep the order given; its node type marks the
    /// comparison as an exact match.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public AldevelExactMatchNode( QueryNode p_LeftNode, QueryNode p_RightNode ) : 
      base( p_LeftNode, p_RightNode, AldevelNodeTypeEnum.ExactMatch )
    {
    }
  }
}
