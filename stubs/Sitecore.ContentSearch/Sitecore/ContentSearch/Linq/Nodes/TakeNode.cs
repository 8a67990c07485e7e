// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.TakeNode: query node, the first Count matches of the source.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class TakeNode : QueryNode
  {
    public TakeNode(QueryNode sourceNode, int count)
    {
      SourceNode = sourceNode;
      Count = count;
    }

    public QueryNode SourceNode { get; private set; }

    public int Count { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Take;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
