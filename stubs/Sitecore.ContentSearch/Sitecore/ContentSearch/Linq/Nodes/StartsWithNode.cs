// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.StartsWithNode: query node, field starts with a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class StartsWithNode : BinaryNode
  {
    public StartsWithNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.StartsWith, boost)
    {
    }
  }
}
