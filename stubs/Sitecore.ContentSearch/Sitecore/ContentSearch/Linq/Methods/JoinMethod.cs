// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.JoinMethod: a join, kept to project its results.
using System.Collections;
using System.Linq.Expressions;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Sitecore.ContentSearch.Linq.Methods
{
  public class JoinMethod : QueryMethod
  {
    public JoinMethod(IEnumerable outerEnumerable, IEnumerable innerEnumerable, string outerKey, string innerKey, LambdaExpression outerKeyExpression, LambdaExpression innerKeyExpression, SelectNode selectQuery, object equalityComparer)
    {
      OuterEnumerable = outerEnumerable;
      InnerEnumerable = innerEnumerable;
      OuterKey = outerKey;
      InnerKey = innerKey;
      OuterKeyExpression = outerKeyExpression;
      InnerKeyExpression = innerKeyExpression;
      SelectQuery = selectQuery;
      EqualityComparer = equalityComparer;
    }

    public IEnumerable OuterEnumerable { get; private set; }

    public IEnumerable InnerEnumerable { get; private set; }

    public string OuterKey { get; private set; }

    public string InnerKey { get; private set; }

    public LambdaExpression OuterKeyExpression { get; private set; }

    public LambdaExpression InnerKeyExpression { get; private set; }

    public SelectNode SelectQuery { get; private set; }

    public object EqualityComparer { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Join;
  }
}
