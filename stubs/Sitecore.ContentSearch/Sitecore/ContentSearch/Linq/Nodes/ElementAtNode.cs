// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.ElementAtNode: query node, the match at a position.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class ElementAtNode : QueryNode
  {
    public ElementAtNode(QueryNode sourceNode, int index, bool allowDefaultValue = false)
    {
      SourceNode = sourceNode;
      Index = index;
      AllowDefaultValue = allowDefaultValue;
    }

    public QueryNode SourceNode { get; private set; }

    public int Index { get; private set; }

    public bool AllowDefaultValue { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.ElementAt;

    public override IEnumerable<QueryNode> SubNodes { get { yield return SourceNode; } }
  }
}
