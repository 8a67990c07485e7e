using System;
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Aldevel.SearchProvider.LinqBase.Nodes
{
  /// <summary>
  /// Represents a constant expression within the query, used to generate a constant boost
  /// with the $CONSTANT(expression, mutltiplier) from the Cloud index.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelConstantExpressionNode : QueryNode
  {
    /// <summary>
    /// Gets the source node.
    /// </summary>
    /// <value>The source node.</value>
    public QueryNode SourceNode { get; private set; }

    /// <summary>
    /// Gets the expression node.
    /// </summary>
    /// <value>The expression node.</value>
    public QueryNode ExpressionNode { get; private set; }

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    public override QueryNodeType NodeType
    {
      // Custom node type value that marks this as a constant boost expression.
      get
      {
        return AldevelNodeTypeEnum.AldevelConstantExpression;
      }
    }

    /// <summary>
    /// Gets the sub nodes.
    /// </summary>
    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        // Expression first, then source, the same order as in the advanced expression node.
        yield return this.ExpressionNode;
        yield return this.SourceNode;
        yield break;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelConstantExpressionNode"/> class.
    /// </summary>
    /// <param name="p_SourceNode">The source node.</param>
    /// <param name="p_ExpressionNode">The expression node.</param>
    public AldevelConstantExpressionNode(QueryNode p_SourceNode, QueryNode p_ExpressionNode)
    {
      // Both nodes are required, so neither subnode is ever null.
      Precondition.NotNull(() => p_SourceNode);
      Precondition.NotNull(() => p_ExpressionNode);

      SourceNode = p_SourceNode;
      ExpressionNode = p_ExpressionNode;
    }
  }
}
