// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.AndNode: query node, both sides must match.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class AndNode : BinaryNode
  {
    public AndNode(QueryNode leftNode, QueryNode rightNode)
      : base(leftNode, rightNode, QueryNodeType.And)
    {
    }
  }
}
