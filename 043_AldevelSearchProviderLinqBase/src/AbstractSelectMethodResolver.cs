/*
 * Provides a base select-method resolver. Its default lookup checks the query with
 * Precondition.NotNull, then returns the query's ScalarMethod only when it is a SelectMethod, and
 * null for any other scalar method.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Linq.Methods;
using Expression = System.Linq.Expressions.Expression;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class AbstractSelectMethodResolver : ISelectMethodResolver
  {
    #region Methods

    public virtual SelectMethod GetSelectMethod([NotNull] AldevelCompositeQuery p_Query)
    {
      Precondition.NotNull(p_Query, () => p_Query);
      return p_Query.ScalarMethod as SelectMethod;
    }

    #endregion
  }
}
