// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.LikeNode: query node, field similar to a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class LikeNode : BinaryNode
  {
    public LikeNode(QueryNode leftNode, QueryNode rightNode, float minimumSimilarity = 0.5f, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.Like, boost)
    {
      MinimumSimilarity = minimumSimilarity;
    }

    public float MinimumSimilarity { get; private set; }
  }
}
