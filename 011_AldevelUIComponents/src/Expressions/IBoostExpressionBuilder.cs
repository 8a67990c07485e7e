/*
 * Fluent builder contract for boosting rules: rules are added one at a time or as a sequence, each
 * call returning the builder, and BuildExpression then yields a RankingScope.
 */
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Components.Expressions
{
  public interface IBoostExpressionBuilder
  {
    #region Methods

    IBoostExpressionBuilder AddBoostingRule(AldevelRule<RuleContext> p_BoostingRule);

    IBoostExpressionBuilder AddBoostingRules(System.Collections.Generic.IEnumerable<AldevelRule<RuleContext>>
      p_BoostingRules);

    RankingScope BuildExpression();

    #endregion Methods
  }
}
