using System;
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Query node that applies an integer boost modifier to the results of a predicate over a source
  /// node.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelBoostNode: QueryNode
  {
    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    public override QueryNodeType NodeType
    {
      get
      {
        return AldevelNodeTypeEnum.AldevelBoost;
      }
    }

    /// <summary>
    /// Gets or sets the modifier.
    /// </summary>
    /// <value>The modifier.</value>
    public int Modifier { get; set; }

    /// <summary>
    /// Gets the predicate node.
    /// </summary>
    /// <value>The predicate node.</value>
    public QueryNode PredicateNode { get; protected set; }

    /// <summary>
    /// Gets the source node.
    /// </summary>
    /// <value>The source node.</value>
    public QueryNode SourceNode { get; protected set; }

    /// <summary>
    /// Gets the sub nodes.
    /// </summary>
    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        // Neither node is checked for null in the constructor, so either of these may be null.
        yield return this.PredicateNode;
        yield return this.SourceNode;
      }
    }

    public AldevelBoostNode( QueryNode p_SourceNode, QueryNode p_PredicateNode, int p_BoostModifier )
    {
      SourceNode = p_SourceNode;
      PredicateNode = p_PredicateNode;
      Modifier = p_BoostModifier;
    }
  }
}
