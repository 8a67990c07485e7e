// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.CountNode: query node, the number of matches.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class CountNode : QueryNode
  {
    public CountNode(QueryNode sourceNode, QueryNode predicateNode, bool isLongCount = false)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
      IsLongCount = isLongCount;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public bool IsLongCount { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Count;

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
