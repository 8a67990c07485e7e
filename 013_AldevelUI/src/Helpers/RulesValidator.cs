using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Aldevel.Framework.Log;
using Aldevel.UI.Rules;
using Aldevel.UI.Rules.Actions;
using Sitecore.Rules;
using Sitecore.Rules.Actions;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// Rules validator.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class RulesValidator
    {
        /// <summary>
        /// Gets the fetcher of localized strings.
        /// </summary>
        public ILocalizedStringFetcher Labels { get; private set; }

        /// <summary>
        /// Builds a new instance of the <see cref="RulesValidator"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher">
        /// The fetcher of localized strings.
        /// </param>
        public RulesValidator(ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

            Labels = p_LocalizedStringFetcher;
        }

        /// <summary>
        /// Validates the filter rules.
        /// </summary>
        /// <param name="p_Report">
        /// The error report.
        /// </param>
        /// <param name="p_FilterRules">
        /// The filter rules.
        /// </param>
        public void ValidateFilterRules(ErrorReport p_Report, IEnumerable<AldevelRule<RuleContext>> p_FilterRules)
        {
            ValidateRules(p_Report, p_FilterRules, ValidateRule);
        }

        /// <summary>
        /// Validates the boosting rules.
        /// </summary>
        /// <param name="p_Report">
        /// The error report.
        /// </param>
        /// <param name="p_BoostingRules">
        /// The boosting rules.
        /// </param>
        public void ValidateBoostingRules(ErrorReport p_Report, IEnumerable<AldevelRule<RuleContext>> p_BoostingRules)
        {
            ValidateRules(p_Report, p_BoostingRules, ValidateBoostingRule);
        }
           
        /// <summary>
        /// Each rule is checked into its own fresh report, which is then appended as a group under
        /// the rule's name, so its messages stay grouped apart from other rules.
        /// </summary>
        private void ValidateRules(ErrorReport p_Report, IEnumerable<AldevelRule<RuleContext>> p_Rules, Action<ErrorReport, AldevelRule<RuleContext>> p_ValidationMethod)
        {
            foreach (AldevelRule<RuleContext> rule in p_Rules)
            {
                ErrorReport report = new ErrorReport();
                p_ValidationMethod(report, rule);
                p_Report.AppendAsGroup(rule.Name, report);
            }
        }

        /// <summary>
        /// A missing condition is only a warning; the rule is still reported, not rejected.
        /// </summary>
        private void ValidateRule(ErrorReport p_Report, AldevelRule<RuleContext> p_Rule)
        {
            if (p_Rule.Condition != null)
            {
                p_Rule.Condition.ValidateCondition(p_Report);
            }
            else
            {
                p_Report.AddWarning(Labels["The rule must have a condition."]);
            }
        }

        /// <summary>
        /// A boosting rule gets the general condition check first. It is warned if it has zero or
        /// more than one boost action, and separately warned if any action is not a boost action.
        /// </summary>
        private void ValidateBoostingRule(ErrorReport p_Report, AldevelRule<RuleContext> p_Rule)
        {
            ValidateRule(p_Report, p_Rule);

            int actionsCount = p_Rule.Actions.Count(action => action is BaseBoostAction<RuleContext>);
            if (actionsCount == 0)
            {
                p_Report.AddWarning(Labels["The rule must contains a boost action."]);
            }
            else if (actionsCount > 1)
            {
                p_Report.AddWarning(Labels["The rule has more than one boost action."]);
            }

            if (p_Rule.Actions.Any(action => !(action is BaseBoostAction<RuleContext>)))
            {
                p_Report.AddWarning(Labels["The rule contains unsupported actions."]);
            }
        }
    }
}
