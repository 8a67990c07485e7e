// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.EqualNode: query node, field equals a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class EqualNode : BinaryNode
  {
    public EqualNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.Equal, boost)
    {
    }
  }
}
