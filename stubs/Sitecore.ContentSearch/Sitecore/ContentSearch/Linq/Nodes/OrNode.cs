// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.OrNode: query node, either side may match.

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class OrNode : BinaryNode
  {
    public OrNode(QueryNode leftNode, QueryNode rightNode)
      : base(leftNode, rightNode, QueryNodeType.Or)
    {
    }
  }
}
