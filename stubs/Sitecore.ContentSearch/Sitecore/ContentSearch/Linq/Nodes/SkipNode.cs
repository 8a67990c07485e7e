// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.SkipNode: query node, the source without its first Count matches.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class SkipNode : QueryNode
  {
    public SkipNode(QueryNode sourceNode, int count)
    {
      SourceNode = sourceNode;
      Count = count;
    }

    public QueryNode SourceNode { get; private set; }

    public int Count { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Skip;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
