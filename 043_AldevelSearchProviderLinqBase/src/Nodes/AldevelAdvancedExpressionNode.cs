using System;
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Represents a Aldevel Advanced Expression to use in a query.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelAdvancedExpressionNode : QueryNode
  {
    /// <summary>
    /// The source node being used as the search node for the query.
    /// </summary>
    public QueryNode SourceNode { get; private set; }

    /// <summary>
    /// The actual expression node being used for the query.
    /// </summary>
    public QueryNode ExpressionNode { get; private set; }

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    public override QueryNodeType NodeType
    {
      get
      {
        // Custom node type value that the query mapper uses to recognise this node.
        return AldevelNodeTypeEnum.AldevelAdvancedExpression;
      }
    }

    /// <summary>
    /// Gets the type of all the sub-nodes of this node.
    /// </summary>
    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        // The expression node is yielded before the source node; visitors that walk SubNodes see
        // it in that order.
        yield return this.ExpressionNode;
        yield return this.SourceNode;
        yield break;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelAdvancedExpressionNode"/> class.
    /// </summary>
    /// <param name="p_SourceNode">The search node for the query.</param>
    /// <param name="p_ExpressionNode">The actual expression node for the query.</param>
    public AldevelAdvancedExpressionNode(QueryNode p_SourceNode, QueryNode p_ExpressionNode)
    {
      // Both nodes are required, so SubNodes never yields null here.
      Precondition.NotNull(() => p_SourceNode);
      Precondition.NotNull(() => p_ExpressionNode);

      SourceNode = p_SourceNode;
      ExpressionNode = p_ExpressionNode;
    }
  }
}
