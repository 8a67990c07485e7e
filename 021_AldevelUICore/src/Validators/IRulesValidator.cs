/*
 * Declares validation of boosting and filter rules, where each method records its findings in the
 * given error report instead of returning a result.
 */
using System.Collections.Generic;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using System;

namespace Aldevel.UI.Core.Validators
{
  [Obsolete("This interface has been deprecated.")]
  public interface IRulesValidator
  {
    void ValidateBoostingRules(ErrorReport p_Report,
                               IEnumerable<AldevelRule<RuleContext>> p_BoostingRules);

    void ValidateFilterRules(ErrorReport p_Report,
                             IEnumerable<AldevelRule<RuleContext>> p_FilterRules);
  }
}
