// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.GreaterThanOrEqualNode: query node, field at least a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class GreaterThanOrEqualNode : BinaryNode
  {
    public GreaterThanOrEqualNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.GreaterThanOrEqual, boost)
    {
    }
  }
}
