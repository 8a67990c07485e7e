/*
 * Checks boosting and filter rules and writes the findings into an error report with localized
 * messages. Both public methods run each rule through a per-rule check against its own fresh
 * report, then append that report to the caller's under the rule's name as a group. Filter rules
 * only need a condition, whose own validation is run; boosting rules also need their actions
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.Actions;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;

namespace Aldevel.UI.Core.Validators
{
  [Obsolete("This class has been deprecated.")]
  public class RulesValidator
  {
    public ILocalizedStringFetcher Labels { get; private set; }

    public RulesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

      Labels = p_LocalizedStringFetcher;
    }

    public void ValidateBoostingRules(ErrorReport p_Report,
                                      IEnumerable<AldevelRule<RuleContext>> p_BoostingRules)
    {
      ValidateRules(p_Report, p_BoostingRules, ValidateBoostingRule);
    }

    public void ValidateFilterRules(ErrorReport p_Report,
                                    IEnumerable<AldevelRule<RuleContext>> p_FilterRules)
    {
      ValidateRules(p_Report, p_FilterRules, ValidateRule);
    }

    private void ValidateBoostingRule(ErrorReport p_Report, AldevelRule<RuleContext> p_Rule)
    {
      ValidateRule(p_Report, p_Rule);

      // Example: actions boost, boost, other give a count of 2, so a warning for several boosts,
      // and the check below adds an unsupported-action warning; no boost action at all is an
      // error.
      int boostActionsCount = p_Rule.Actions.Count(action => action is BaseBoostAction<RuleContext>);
      if (boostActionsCount == 0)
      {
        p_Report.AddError(Labels["The rule must contains a boost action."]);
      }
      else if (boostActionsCount > 1)
      {
        p_Report.AddWarning(Labels["The rule has more than one boost action."]);
      }

      if (p_Rule.Actions.Any(action => !(action is BaseBoostAction<RuleContext>)))
      {
        p_Report.AddWarning(Labels["The rule contains unsupported actions."]);
      }
    }

    private void ValidateRule(ErrorReport p_Report, AldevelRule<RuleContext> p_Rule)
    {
      if (p_Rule.Condition != null)
      {
        p_Rule.Condition.ValidateCondition(p_Report);
      }
      else
      {
        p_Report.AddError(Labels["The rule must have a condition."]);
      }
    }

    private void ValidateRules(ErrorReport p_Report, 
                               IEnumerable<AldevelRule<RuleContext>> p_Rules,
                               Action<ErrorReport, AldevelRule<RuleContext>> p_ValidationMethod)
    {
      foreach (AldevelRule<RuleContext> rule in p_Rules)
      {
        // A fresh report per rule keeps each rule's messages apart, so the group appended below
        // holds only that rule's findings.
        var innerReport = new ErrorReport();

        p_ValidationMethod(innerReport, rule);

        p_Report.AppendAsGroup(rule.Name, innerReport);
      }
    }
  }
}
