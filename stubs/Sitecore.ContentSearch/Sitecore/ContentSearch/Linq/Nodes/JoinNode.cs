// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.JoinNode: a join of an outer and an inner query on two key fields.
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class JoinNode : QueryNode
  {
    private readonly IQueryable m_OuterQueryable;
    private readonly IQueryable m_InnerQueryable;

    public JoinNode(QueryNode outerQuery, QueryNode innerQuery, string outerKey, string innerKey, LambdaExpression outerKeyExpression, LambdaExpression innerKeyExpression, SelectNode selectQuery, object equalityComparer, IQueryable outerQueryable, IQueryable innerQueryable)
    {
      OuterQuery = outerQuery;
      InnerQuery = innerQuery;
      OuterKey = outerKey;
      InnerKey = innerKey;
      OuterKeyExpression = outerKeyExpression;
      InnerKeyExpression = innerKeyExpression;
      SelectQuery = selectQuery;
      EqualityComparer = equalityComparer;
      m_OuterQueryable = outerQueryable;
      m_InnerQueryable = innerQueryable;
    }

    public QueryNode OuterQuery { get; private set; }

    public QueryNode InnerQuery { get; private set; }

    public string OuterKey { get; private set; }

    public string InnerKey { get; private set; }

    public LambdaExpression OuterKeyExpression { get; private set; }

    public LambdaExpression InnerKeyExpression { get; private set; }

    public SelectNode SelectQuery { get; private set; }

    public object EqualityComparer { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Join;

    public override IEnumerable<QueryNode> SubNodes
    {
      get
      {
        yield return OuterQuery;
        yield return InnerQuery;
      }
    }

    public IQueryable GetOuterQueryable()
    {
      return m_OuterQueryable;
    }

    public IQueryable GetInnerQueryable()
    {
      return m_InnerQueryable;
    }
  }
}
