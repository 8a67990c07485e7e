/*
 * Validates each boosting rule of the query ranking properties in its own sub-report, grouped
 * under the rule's name in the main report. Beyond the condition check, it requires exactly one
 * boost action and flags any action that is not one.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules.Actions;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.Scopes {

  public class QueryRankingPropertiesValidator : IComponentModelValidator {

    private readonly ILocalizedStringFetcher m_Labels;
    private readonly IQueryRankingProperties m_QueryRankingProperties;

    public QueryRankingPropertiesValidator(ILocalizedStringFetcher p_Labels, IQueryRankingProperties p_Properties) {
      Precondition.NotNull(() => p_Labels);
      Precondition.NotNull(() => p_Properties);
      m_Labels = p_Labels;
      m_QueryRankingProperties = p_Properties;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      m_QueryRankingProperties.BoostingRules.ForEach(p_Rule => AddErrorReportForRule(p_ErrorReport, p_Rule));
    }

    private void AddErrorReportForRule(IErrorReport p_Report, AldevelRule<RuleContext> p_Rule) {
      IErrorReport subReport = p_Report.CreateSubReport();

      if (p_Rule.Condition != null) {
        p_Rule.Condition.ValidateCondition(subReport);
      } else {
        subReport.AddWarning(m_Labels["The rule must have a condition."]);
      }

      // Actions are counted by type, so BaseBoostAction<RuleContext> or any subclass of it counts
      // as a boost action.
      int boostActionCount = p_Rule.Actions.Count(action => action is BaseBoostAction<RuleContext>);
      if (boostActionCount == 0) {
        subReport.AddWarning(m_Labels["The rule must contains a boost action."]);
      } else if (boostActionCount > 1) {
        subReport.AddWarning(m_Labels["The rule has more than one boost action."]);
      }

      // This check is independent of the count, so a rule with two boost actions and one other
      // action gets both the duplicate and the unsupported warning. An empty action list gets only
      // the missing-boost warning, since Any finds nothing.
      if (p_Rule.Actions.Any(action => !(action is BaseBoostAction<RuleContext>))) {
        subReport.AddWarning(m_Labels["The rule contains unsupported actions."]);
      }

      p_Report.AppendAsGroup(p_Rule.Name, subReport);
    }

  }

}
