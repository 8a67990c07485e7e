/*
 * Retry sub-condition that holds when a value picked from the retry info does not match a regex.
 */
using System;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  public class RegexDoesNotMatchSubCondition : IHttpWaitAndRetrySubCondition
  {
    private readonly Regex m_ConditionRegex;
    private readonly Func<HttpRetryInfo, string> m_ValueSelector;

    public RegexDoesNotMatchSubCondition(string p_ConditionPattern, Func<HttpRetryInfo, string> p_ValueSelector)
    {
      Precondition.NotNull(p_ValueSelector, () => p_ValueSelector);

      if (!string.IsNullOrEmpty(p_ConditionPattern)) {
        m_ConditionRegex = new Regex(p_ConditionPattern, RegexOptions.Compiled);
      }

      m_ValueSelector = p_ValueSelector;
    }

    public bool IsMatching(HttpRetryInfo p_RetryInfo)
    {
      // With a null or empty pattern no regex exists and the condition always holds, so an unset
      // pattern filters nothing.
      return m_ConditionRegex == null || !m_ConditionRegex.IsMatch(m_ValueSelector(p_RetryInfo));
    }
  }
}
