// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.NotNode: query node, negation of its operand.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class NotNode : QueryNode
  {
    public NotNode(QueryNode operand)
    {
      Operand = operand;
    }

    public QueryNode Operand { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Not;

    public override IEnumerable<QueryNode> SubNodes { get { yield return Operand; } }
  }
}
