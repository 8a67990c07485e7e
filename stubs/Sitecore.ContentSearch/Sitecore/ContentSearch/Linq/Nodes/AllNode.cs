// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.AllNode: query node, whether every match of the source meets the predicate.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class AllNode : QueryNode
  {
    public AllNode(QueryNode sourceNode, QueryNode predicateNode)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.All;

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
