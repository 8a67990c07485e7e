/*
 * Wraps a Sitecore rule condition so it can produce a LINQ expression tree for a query, record
 * validation issues in an ErrorReport, and return the wrapped condition.
 */
using System;
using System.Linq.Expressions;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IAldevelCondition<TContext> where TContext : RuleContext
  {
    Expression GetQueryExpression(ConditionContext p_Context);

    void ValidateCondition(ErrorReport p_Report);

    RuleCondition<TContext> GetWrappedCondition();
  }
}
