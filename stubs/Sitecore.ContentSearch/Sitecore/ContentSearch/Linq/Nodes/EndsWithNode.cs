// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.EndsWithNode: query node, field ends with a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class EndsWithNode : BinaryNode
  {
    public EndsWithNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.EndsWith, boost)
    {
    }
  }
}
