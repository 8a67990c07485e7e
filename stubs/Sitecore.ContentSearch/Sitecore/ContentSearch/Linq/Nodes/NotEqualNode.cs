// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.NotEqualNode: query node, field differs from a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class NotEqualNode : BinaryNode
  {
    public NotEqualNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.NotEqual, boost)
    {
    }
  }
}
