/*
 * Obsolete fluent builder for a boosting expression. Each Add method returns an
 * IBoostExpressionBuilder so calls can chain; it accepts automatic boosting state with a tracker
 * facade, a sequence of rules or a single rule. BuildExpression then yields the final string.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Analytics;
using Aldevel.UI.Rules;
using Aldevel.UI.State;
using Sitecore.Rules;

namespace Aldevel.UI.Expressions
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IBoostExpressionBuilder
  {
    IBoostExpressionBuilder AddAutomaticBoosting(AutomaticBoostingState p_BoostingState, ITrackerFacade p_TrackerFacade);

    IBoostExpressionBuilder AddBoostingRules(IEnumerable<AldevelRule<RuleContext>> p_BoostingRules);

    IBoostExpressionBuilder AddBoostingRule(AldevelRule<RuleContext> p_BoostingRule);

    string BuildExpression();
  }
}
