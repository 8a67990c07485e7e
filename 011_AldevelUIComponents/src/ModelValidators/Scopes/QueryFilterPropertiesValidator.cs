/*
 * Validates each filter rule of the query filter properties in its own sub-report. The rule's
 * condition fills that sub-report, or a missing-condition warning is added instead, and the
 * sub-report is then appended to the main report, grouped under the rule's name.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.Scopes {

  public class QueryFilterPropertiesValidator : IComponentModelValidator {

    private readonly ILocalizedStringFetcher m_Labels;
    private readonly IQueryFilterProperties m_QueryFilterProperties;

    public QueryFilterPropertiesValidator(ILocalizedStringFetcher p_Labels, IQueryFilterProperties p_Properties) {
      Precondition.NotNull(() => p_Labels);
      Precondition.NotNull(() => p_Properties);
      m_Labels = p_Labels;
      m_QueryFilterProperties = p_Properties;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      m_QueryFilterProperties.FilterRules.ForEach(p_Rule => AddErrorReportForRule(p_ErrorReport, p_Rule));
    }

    private void AddErrorReportForRule(IErrorReport p_Report, AldevelRule<RuleContext> p_Rule) {
      // A fresh sub-report per rule keeps each rule's messages apart, so they land under that
      // rule's group.
      IErrorReport subReport = p_Report.CreateSubReport();

      if (p_Rule.Condition != null) {
        p_Rule.Condition.ValidateCondition(subReport);
      } else {
        subReport.AddWarning(m_Labels["The rule must have a condition."]);
      }

      // This runs for every rule, even when the sub-report got no messages.
      p_Report.AppendAsGroup(p_Rule.Name, subReport);
    }

  }
}
