// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.LessThanOrEqualNode: query node, field at most a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class LessThanOrEqualNode : BinaryNode
  {
    public LessThanOrEqualNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.LessThanOrEqual, boost)
    {
    }
  }
}
