using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using static Aldevel.UI.Core.ServiceLocator.StaticServiceRegistrer;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;

namespace Aldevel.UI.Components.Expressions
{
  public class FilterExpressionBuilderHelper : IFilterExpressionBuilderHelper
  {
    private readonly IQueryNodeBuilder m_NodeBuilder;
    private readonly IQueryNodeOptimizer m_NodeOptimizer;

    public FilterExpressionBuilderHelper()
      : this(GetService<IQueryNodeBuilder>(), GetService<IQueryNodeOptimizer>())
    { }

    internal FilterExpressionBuilderHelper(IQueryNodeBuilder p_NodeBuilder, IQueryNodeOptimizer p_NodeOptimizer)
    {
      Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);
      Precondition.NotNull(p_NodeOptimizer, () => p_NodeOptimizer);

      m_NodeBuilder = p_NodeBuilder;
      m_NodeOptimizer = p_NodeOptimizer;
    }

    /// <summary>
    /// Generates a node tree that will exclude the values provided for the specified field.
    /// </summary>
    /// <param name="p_FieldName">Field Name.</param>
    /// <param name="p_Values">Values for given field that will be filter out from the result</param>
    public IQueryNode ExcludeFieldValues(string p_FieldName, IEnumerable<string> p_Values)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);
      Precondition.NotNull(p_Values, () => p_Values);

      IQueryNode t_ReturnedNode;

      // An empty value list gives a void node instead of NOT over an empty OR, so nothing is
      // excluded.
      if (p_Values.Any())
      {
        // Matches any of the values, then negates the match: field=a OR field=b becomes NOT(a OR
        // b).
        t_ReturnedNode = m_NodeBuilder.BuildFieldNodeWithValues(p_FieldName, QueryNodeOperator.Or, p_Values);
        t_ReturnedNode = m_NodeBuilder.BuildNotNode(t_ReturnedNode);
      }
      else
      {
        t_ReturnedNode = m_NodeBuilder.BuildVoidNode();
      }

      return t_ReturnedNode;
    }

    /// <summary>
    /// Combine the nodes given as parameter in one node. Optimize it before submitting the results. 
    /// </summary>
    /// <param name="p_Nodes">The nodes to join.</param>
    public IQueryNode JoinNodes(IEnumerable<IQueryNode> p_Nodes)
    {
      Precondition.NotNull(p_Nodes, () => p_Nodes);

      // Returns null, not a void node, when no nodes are given; callers must handle null.
      IQueryNode t_OptimizedNode = null;

      if (p_Nodes.Any())
      {
        var t_JoinedNode = m_NodeBuilder.JoinWithAndNode(p_Nodes);
        // The nodes are joined with AND before optimizing, so the optimizer sees the whole tree at
        // once.
        t_OptimizedNode = m_NodeOptimizer.Optimize(t_JoinedNode);
      }

      return t_OptimizedNode;
    }
  }
}
