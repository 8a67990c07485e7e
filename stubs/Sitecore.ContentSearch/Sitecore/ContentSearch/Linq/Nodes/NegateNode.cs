// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.NegateNode: query node, negation of its operand.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class NegateNode : QueryNode
  {
    public NegateNode(QueryNode operand)
    {
      Operand = operand;
    }

    public QueryNode Operand { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Negate;

    public override IEnumerable<QueryNode> SubNodes { get { yield return Operand; } }
  }
}
