/*
 * Chooses the projection for a composite query from the scalar method a join mapping left on it.
 * Join methods yield a plain select over the join's select lambda and field names. Group-join
 * methods yield a group-join select that also carries the inner sequence and both key expressions.
 * Anything else goes to the base resolver.
 */
namespace Aldevel.SearchProvider.Linq
{
  using System.Linq;
  using Aldevel.Framework.CNL;
  using Aldevel.SearchProvider.LinqBase;
  using Sitecore.ContentSearch.Linq.Methods;

  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SelectMethodResolver : AbstractSelectMethodResolver
  {
    public override SelectMethod GetSelectMethod(AldevelCompositeQuery p_Query)
    {
      Precondition.NotNull(p_Query, () => p_Query);

      SelectMethod method;
      // A null ScalarMethod fails both type tests and falls through to the base resolver.
      if (p_Query.ScalarMethod is JoinMethod)
      {
        method = GetSelectMethodFromJoinMethod((JoinMethod)p_Query.ScalarMethod);
      }
      else if (p_Query.ScalarMethod is GroupJoinMethod)
      {
        method = GetSelectMethodFromGroupJoinMethod((GroupJoinMethod)p_Query.ScalarMethod);
      }
      else
      {
        method = base.GetSelectMethod(p_Query);
      }

      return method;
    }

    private SelectMethod GetSelectMethodFromJoinMethod(JoinMethod p_JoinMethod)
    {
      return new SelectMethod(p_JoinMethod.SelectQuery.Lambda, p_JoinMethod.SelectQuery.FieldNames);
    }

    private SelectMethod GetSelectMethodFromGroupJoinMethod(GroupJoinMethod p_JoinMethod)
    {
      return new GroupJoinSelectMethod(p_JoinMethod.SelectQuery.Lambda, p_JoinMethod.SelectQuery.FieldNames, p_JoinMethod.InnerEnumerable.AsQueryable(), p_JoinMethod.OuterKeyExpression, p_JoinMethod.InnerKeyExpression);
    }
  }
}
