// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.SelfJoinNode: a join of a query with another query of the same index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class SelfJoinNode : QueryNode
  {
    public SelfJoinNode(QueryNode outerQuery, QueryNode innerQuery, string outerKey, string innerKey)
    {
      OuterQuery = outerQuery;
      InnerQuery = innerQuery;
      OuterKey = outerKey;
      InnerKey = innerKey;
    }

    public QueryNode OuterQuery { get; private set; }

    public QueryNode InnerQuery { get; private set; }

    public string OuterKey { get; private set; }

    public string InnerKey { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.SelfJoin;

    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        yield return OuterQuery;
        yield return InnerQuery;
      }
    }
  }
}
