// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.SelectNode: query node, the source projected by a lambda; FieldNames are the index fields it reads.
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class SelectNode : QueryNode
  {
    public SelectNode(QueryNode sourceNode, LambdaExpression lambda, string[] fieldNames)
    {
      SourceNode = sourceNode;
      Lambda = lambda;
      FieldNames = fieldNames;
    }

    public QueryNode SourceNode { get; private set; }

    public LambdaExpression Lambda { get; private set; }

    public string[] FieldNames { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Select;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
