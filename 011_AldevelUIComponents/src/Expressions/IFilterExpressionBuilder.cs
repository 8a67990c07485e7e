/*
 * Fluent builder contract for filtering: filter rules and bucket or media template exclusions are
 * added through chained calls, and BuildExpression produces the final FilterScope.
 */
using System.Collections.Generic;
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Components.Expressions
{
  public interface IFilterExpressionBuilder
  {
    #region Methods

    IFilterExpressionBuilder AddFilterRules(IEnumerable<AldevelRule<RuleContext>> p_FilterRules);
    FilterScope BuildExpression();
    IFilterExpressionBuilder ExcludeBucketTemplate();
    IFilterExpressionBuilder ExcludeMediaTemplate();

    #endregion Methods
  }
}
