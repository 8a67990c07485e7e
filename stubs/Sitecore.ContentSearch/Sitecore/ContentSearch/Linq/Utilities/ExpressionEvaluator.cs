// Stand-in for the host's Sitecore.ContentSearch.Linq.Utilities.ExpressionEvaluator: computes the parts of a query that do not depend on the searched item.
using System.Linq.Expressions;

namespace Sitecore.ContentSearch.Linq.Utilities
{
  public static class ExpressionEvaluator
  {
    public static object Evaluate(Expression expression)
    {
      var constant = expression as ConstantExpression;
      return constant != null ? constant.Value : Expression.Lambda(expression).Compile().DynamicInvoke();
    }
  }
}
