// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.MatchNoneNode: query node that matches no document.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class MatchNoneNode : QueryNode
  {
    public override QueryNodeType NodeType => QueryNodeType.MatchNone;
  }
}
