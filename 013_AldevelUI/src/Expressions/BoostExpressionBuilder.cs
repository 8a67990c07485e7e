/*
 * Combines automatic-boosting expressions and rule-based boost expressions into one
 * space-separated query string. Callers chain the Add methods on one instance and then call
 * BuildExpression last. All rule expressions share one search context, which is opened in the
 * constructor and disposed by BuildExpression. Any rule added after that would use the disposed
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.LinqBase.QueryUtilities;
using Aldevel.UI.Analytics;
using Aldevel.UI.Helpers;
using Aldevel.UI.Rules;
using Aldevel.UI.Rules.Actions;
using Aldevel.UI.State;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Rules;

namespace Aldevel.UI.Expressions
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class BoostExpressionBuilder : IBoostExpressionBuilder
  {
    private readonly IList<string> m_FullExpression;
    private readonly IProviderSearchContext m_SearchContext;
    private readonly ISearchIndex m_SearchIndex;
    private readonly IRulesHelper m_RulesHelper;
    private readonly ISitecoreHelper m_SitecoreHelper;

    public BoostExpressionBuilder(ISearchIndex p_SearchIndex, IRulesHelper p_RulesHelper, ISitecoreHelper p_SitecoreHelper)
    {
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);

      // The context is created once with security checks disabled and reused for every rule passed
      // to AddBoostingRule, until BuildExpression releases it.
      m_SearchContext = p_SearchIndex.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck);
      m_SearchIndex = p_SearchIndex;
      m_RulesHelper = p_RulesHelper;
      m_SitecoreHelper = p_SitecoreHelper;
      m_FullExpression = new List<string>();
    }

    public IBoostExpressionBuilder AddAutomaticBoosting(AutomaticBoostingState p_BoostingState, ITrackerFacade p_TrackerFacade)
    {
      Precondition.NotNull(p_BoostingState, () => p_BoostingState);
      Precondition.NotNull(p_TrackerFacade, () => p_TrackerFacade);

      IEnumerable<string> expressions = p_TrackerFacade.GenerateAutomaticBoostingExpressions(m_SitecoreHelper.GetFieldNameTranslator(m_SearchIndex), p_BoostingState);
      // The tracker's expressions are flattened into one entry. For example, "a" and "b" become "a
      // b". If the tracker returns no expressions, an empty string is still added.
      string expression = string.Join(" ", expressions);

      m_FullExpression.Add(expression);
      return this;
    }

    public IBoostExpressionBuilder AddBoostingRules(IEnumerable<AldevelRule<RuleContext>> p_BoostingRules)
    {
      Precondition.NotNull(p_BoostingRules, () => p_BoostingRules);

      // Each rule goes through AddBoostingRule, so rules without a boost action are skipped here
      // too.
      p_BoostingRules.ForEach(rule => AddBoostingRule(rule));
      return this;
    }

    public IBoostExpressionBuilder AddBoostingRule(AldevelRule<RuleContext> p_BoostingRule)
    {
      Precondition.NotNull(p_BoostingRule, () => p_BoostingRule);

      // Only the first boost action decides the weight. Rules without any boost action add
      // nothing.
      BaseBoostAction<RuleContext> action = p_BoostingRule.Actions.FirstOrDefault(a => a is BaseBoostAction<RuleContext>) as BaseBoostAction<RuleContext>;
      if (action != null)
      {
        string expression = m_RulesHelper.GetQueryExpression(p_BoostingRule, m_SearchContext);
        // The rule's query is wrapped together with the action's effective weight, so each rule
        // keeps its own boost inside the combined string.
        string wrappedExpression = AldevelQueryCreator.CreateQRE(expression, action.GetEffectiveWeight());
        
        m_FullExpression.Add(wrappedExpression);
      }

      return this;
    }
    
    public string BuildExpression()
    {
      // Building is the builder's last step, so the search context is no longer needed.
      m_SearchContext?.Dispose();
      // Entries are joined in the order they were added. For example, the entries "X" and "Y" give
      // "X Y". An empty entry from automatic boosting still adds a separator, so the entries ""
      // and "Y" give " Y".
      return string.Join(" ", m_FullExpression);
    }
  }
}
