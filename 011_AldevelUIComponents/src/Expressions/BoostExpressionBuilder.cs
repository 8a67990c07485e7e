/*
 * Turns boosting rules into ranking expressions and collects them for a RankingScope. For each
 * rule, the rules helper builds a query node from it and the optimizer reduces that node. The node
 * is then paired with the weight of the rule's first boost action. BuildExpression returns
 * whatever has been added so far, so all rules should be added before it is called.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.UI.Core.Helpers;
using static Aldevel.UI.Core.ServiceLocator.StaticServiceRegistrer;
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.Actions;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Components.Expressions
{
  /// <summary>
  /// Create the boosting expression. Boosting helps you raise the importance of content to increase its chance of being displayed in the Aldevel Search Results.
  /// </summary>
  public class BoostExpressionBuilder : IBoostExpressionBuilder
  {
    private readonly IRulesHelper m_RulesHelper;
    private readonly IQueryNodeOptimizer m_NodeOptimizer;
    private readonly List<RankingExpression> m_RankingExpressions;
    private readonly List<RankingFunction> m_RankingFunctions;

    public BoostExpressionBuilder()
    : this(
      GetService<IRulesHelper>(),
      GetService<IQueryNodeOptimizer>())
    {}

    internal BoostExpressionBuilder(IRulesHelper p_RulesHelper, IQueryNodeOptimizer p_NodeOptimizer)
    {
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
      Precondition.NotNull(p_NodeOptimizer, () => p_NodeOptimizer);

      m_RulesHelper = p_RulesHelper;
      m_NodeOptimizer = p_NodeOptimizer;
      m_RankingExpressions = new List<RankingExpression>();
      m_RankingFunctions = new List<RankingFunction>();
    }

    public IBoostExpressionBuilder AddBoostingRule(AldevelRule<RuleContext> p_BoostingRule)
    {
      Precondition.NotNull(p_BoostingRule, () => p_BoostingRule);

      // Only the first action that is a BaseBoostAction is used, and any later boost actions in
      // the same rule are ignored; the result is null when the rule has none.
      var t_BoostAction = p_BoostingRule.Actions.FirstOrDefault(action => action is BaseBoostAction<RuleContext>) as BaseBoostAction<RuleContext>;

      // The helper takes a collection, so the single rule is wrapped in a one-element array.
      var t_FieldMatchingNode = m_RulesHelper.GetQueryNode(new[] {p_BoostingRule});
      t_FieldMatchingNode = m_NodeOptimizer.Optimize(t_FieldMatchingNode);

      // A rule with no boost action, or whose optimized node is null, adds nothing and raises no
      // error, and the builder is still returned for chaining.
      if (t_FieldMatchingNode != null && t_BoostAction != null)
      {
        // The boost action's effective weight becomes the modifier applied to documents that match
        // the node.
        m_RankingExpressions.Add(new RankingExpression
        {
          Expression = t_FieldMatchingNode,
          Modifier = t_BoostAction.GetEffectiveWeight()
        });
      }

      return this;
    }

    /// <summary>
    /// Add boosting rules to the expression builder
    /// </summary>
    /// <param name="p_BoostingRules">Boosting rules.</param>
    public IBoostExpressionBuilder AddBoostingRules(IEnumerable<AldevelRule<RuleContext>> p_BoostingRules)
    {
      Precondition.NotNull(p_BoostingRules, () => p_BoostingRules);

      // Rules go through AddBoostingRule one at a time in order, so a null element fails that
      // method's own null precondition.
      p_BoostingRules.ForEach(rule => AddBoostingRule(rule));
      return this;
    }

    public RankingScope BuildExpression()
    {
      return new RankingScope
      {
        RankingExpressions = m_RankingExpressions,
        RankingFunctions = m_RankingFunctions
      };
    }
  }
}
