// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.GreaterThanNode: query node, field above a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class GreaterThanNode : BinaryNode
  {
    public GreaterThanNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.GreaterThan, boost)
    {
    }
  }
}
