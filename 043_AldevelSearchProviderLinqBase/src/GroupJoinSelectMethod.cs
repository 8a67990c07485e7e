/*
 * Extends Sitecore's SelectMethod with what a group join needs besides the projection: the inner
 * queryable to join against, and the lambdas that pick the key on the outer side and on the inner
 * side. All three are set only in the constructor and are exposed read-only.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Sitecore.ContentSearch.Linq.Utilities;
using Sitecore.ContentSearch.Linq.Visitors;
using Sitecore.ContentSearch.Linq.Methods;

using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GroupJoinSelectMethod : SelectMethod
  {

    public IQueryable InnerQueryable { get; private set; }

    public LambdaExpression OuterKeyExpression { get; private set; }

    public LambdaExpression InnerKeyExpression { get; private set; }

    public GroupJoinSelectMethod(LambdaExpression p_SelectLambdaExpression, string[] p_FieldNames, IQueryable p_InnerQueryable, LambdaExpression p_OuterKeyExpression, LambdaExpression p_InnerKeyExpression)
      : base(p_SelectLambdaExpression, p_FieldNames)
    {
      // Each join part is required. The select lambda and the field names go to the base
      // constructor without being checked here.
      Aldevel.Framework.CNL.Precondition.NotNull(p_InnerQueryable, () => p_InnerQueryable);
      Aldevel.Framework.CNL.Precondition.NotNull(p_OuterKeyExpression, () => p_OuterKeyExpression);
      Aldevel.Framework.CNL.Precondition.NotNull(p_InnerKeyExpression, () => p_InnerKeyExpression);

      this.InnerQueryable = p_InnerQueryable;
      this.OuterKeyExpression = p_OuterKeyExpression;
      this.InnerKeyExpression = p_InnerKeyExpression;
    }
  }
}
