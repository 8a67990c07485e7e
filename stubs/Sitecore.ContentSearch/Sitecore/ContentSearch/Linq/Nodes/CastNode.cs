// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.CastNode: query node, the source read as another type.
using System;
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class CastNode : QueryNode
  {
    public CastNode(QueryNode sourceNode, Type targetType)
    {
      SourceNode = sourceNode;
      TargetType = targetType;
    }

    public QueryNode SourceNode { get; private set; }

    public Type TargetType { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Cast;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
