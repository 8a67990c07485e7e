/*
 * Retry sub-condition that holds when a value picked from the retry info matches a regex, compiled
 * once at construction.
 */
using System;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  public class RegexMatchSubCondition : IHttpWaitAndRetrySubCondition
  {
    private readonly Regex m_ConditionRegex;
    private readonly Func<HttpRetryInfo, string> m_ValueSelector;

    public RegexMatchSubCondition(string p_ConditionPattern, Func<HttpRetryInfo, string> p_ValueSelector)
    {
      Precondition.NotNull(p_ValueSelector, () => p_ValueSelector);

      if (!string.IsNullOrEmpty(p_ConditionPattern)) {
        m_ConditionRegex = new Regex(p_ConditionPattern, RegexOptions.Compiled);
      }

      m_ValueSelector = p_ValueSelector;
    }

    public virtual bool IsMatching(HttpRetryInfo p_RetryInfo)
    {
      Precondition.NotNull(p_RetryInfo, () => p_RetryInfo);

      // No regex means an empty pattern was given, so every request matches; otherwise the pattern
      // may match anywhere in the selected value unless it carries its own anchors.
      return m_ConditionRegex == null || m_ConditionRegex.IsMatch(m_ValueSelector(p_RetryInfo));
    }
  }
}
