// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.MatchesNode: query node, field matches a regular expression.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class MatchesNode : BinaryNode
  {
    public MatchesNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.Matches, boost)
    {
    }
  }
}
