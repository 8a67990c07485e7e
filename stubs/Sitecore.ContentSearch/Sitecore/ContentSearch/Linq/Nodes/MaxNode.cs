// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.MaxNode: query node, the largest value of a field (source) over the matches of the predicate.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class MaxNode : QueryNode
  {
    public MaxNode(QueryNode sourceNode, QueryNode predicateNode, bool allowDefaultValue = false)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
      AllowDefaultValue = allowDefaultValue;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public bool AllowDefaultValue { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Max;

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
