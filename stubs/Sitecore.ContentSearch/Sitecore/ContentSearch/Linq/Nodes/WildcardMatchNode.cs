// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.WildcardMatchNode: query node, field matches a wildcard pattern.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class WildcardMatchNode : BinaryNode
  {
    public WildcardMatchNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.WildcardMatch, boost)
    {
    }
  }
}
