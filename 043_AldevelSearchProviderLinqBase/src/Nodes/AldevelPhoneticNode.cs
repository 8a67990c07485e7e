using System;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Phonetic search node used by phonectic queries in Aldevel.
  /// </summary>
  public class AldevelPhoneticNode : BinaryNode
  {
    /// <summary>
    /// Binary node whose node type marks the comparison as a phonetic match.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public AldevelPhoneticNode( QueryNode p_LeftNode, QueryNode p_RightNode ) : 
      base( p_LeftNode, p_RightNode, AldevelNodeTypeEnum.Phonetic)
    {
    }
  }
}
