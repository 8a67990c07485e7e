// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.FilterNode: query node, the source filtered by a predicate that does not score.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class FilterNode : QueryNode
  {
    public FilterNode(QueryNode sourceNode, QueryNode predicateNode)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Filter;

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
