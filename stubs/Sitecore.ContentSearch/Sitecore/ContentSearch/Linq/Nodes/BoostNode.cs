// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.BoostNode: query node, its operand with a boost.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class BoostNode : QueryNode
  {
    public BoostNode(QueryNode operand, float boost)
    {
      Operand = operand;
      Boost = boost;
    }

    public QueryNode Operand { get; private set; }

    public float Boost { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Boost;

    public override IEnumerable<QueryNode> SubNodes { get { yield return Operand; } }
  }
}
