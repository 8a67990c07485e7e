// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.MatchAllNode: query node that matches every document.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class MatchAllNode : QueryNode
  {
    public override QueryNodeType NodeType => QueryNodeType.MatchAll;
  }
}
