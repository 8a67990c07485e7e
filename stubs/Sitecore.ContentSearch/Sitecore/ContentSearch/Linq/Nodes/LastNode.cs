// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.LastNode: query node, the last match.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class LastNode : QueryNode
  {
    public LastNode(QueryNode sourceNode, QueryNode predicateNode, bool allowDefaultValue = false)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
      AllowDefaultValue = allowDefaultValue;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public bool AllowDefaultValue { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Last;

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
