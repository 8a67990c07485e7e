// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.AnyNode: query node, whether the source has any match.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class AnyNode : QueryNode
  {
    public AnyNode(QueryNode sourceNode, QueryNode predicateNode)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Any;

    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        yield return SourceNode;
        yield return PredicateNode;
      }
    }
  }
}
