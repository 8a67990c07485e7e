/*
 * Obsolete fluent builder for a filter expression. It adds filter rules and excludes bucket or
 * media templates given a template field name. Each step returns an IFilterExpressionBuilder for
 * chaining, and BuildExpression yields the string.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Expressions
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFilterExpressionBuilder
  {
    IFilterExpressionBuilder AddFilterRules(IEnumerable<AldevelRule<RuleContext>> p_FilterRules);

    IFilterExpressionBuilder ExcludeBucketTemplate(string p_TemplateAldevelFieldName);

    IFilterExpressionBuilder ExcludeMediaTemplate(string p_TemplateAldevelFieldName);

    string BuildExpression();
  }
}
