/*
 * Obsolete validator that checks filter rules and boosting rules in separate methods; both return
 * void and take an ErrorReport as their only output.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRulesValidator
  {
    void ValidateFilterRules(ErrorReport p_Report, IEnumerable<AldevelRule<RuleContext>> p_FilterRules);

    void ValidateBoostingRules(ErrorReport p_Report, IEnumerable<AldevelRule<RuleContext>> p_BoostingRules);
  }
}
