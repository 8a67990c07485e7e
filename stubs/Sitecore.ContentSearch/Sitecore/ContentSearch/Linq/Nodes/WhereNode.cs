// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.WhereNode: query node, the source filtered by a predicate.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  /// <summary>
  /// Holds a filter as plain data; SubNodes gives the source, then the predicate.
  /// </summary>
  public class WhereNode : QueryNode
  {
    public WhereNode(QueryNode sourceNode, QueryNode predicateNode)
    {
      SourceNode = sourceNode;
      PredicateNode = predicateNode;
    }

    public QueryNode SourceNode { get; private set; }

    public QueryNode PredicateNode { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Where;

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
