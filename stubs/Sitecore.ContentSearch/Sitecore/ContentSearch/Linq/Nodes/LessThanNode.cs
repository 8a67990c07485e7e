// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.LessThanNode: query node, field below a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class LessThanNode : BinaryNode
  {
    public LessThanNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.LessThan, boost)
    {
    }
  }
}
