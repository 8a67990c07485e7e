// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.ContainsNode: query node, field contains a value.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class ContainsNode : BinaryNode
  {
    public ContainsNode(QueryNode leftNode, QueryNode rightNode, float boost = 1f)
      : base(leftNode, rightNode, QueryNodeType.Contains, boost)
    {
    }
  }
}
