// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.BinaryNode: a node with a left and a right operand.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public abstract class BinaryNode : QueryNode
  {
    private readonly QueryNodeType m_NodeType;

    protected BinaryNode(QueryNode leftNode, QueryNode rightNode, QueryNodeType nodeType, float boost = 1f)
    {
      LeftNode = leftNode;
      RightNode = rightNode;
      m_NodeType = nodeType;
      Boost = boost;
    }

    public QueryNode LeftNode { get; private set; }

    public QueryNode RightNode { get; private set; }

    public float Boost { get; private set; }

    public override QueryNodeType NodeType => m_NodeType;

    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        yield return LeftNode;
        yield return RightNode;
      }
    }
  }
}
