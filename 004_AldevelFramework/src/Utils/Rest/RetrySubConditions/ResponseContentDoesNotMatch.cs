using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  /// <summary>
  /// Evaluates the content of the response body to match or not a specified <see cref="Regex"/>.
  /// </summary>
  /// <seealso cref="IHttpWaitAndRetrySubCondition" />
  public class ResponseContentDoesNotMatch : IHttpWaitAndRetrySubCondition
  {
    /// <summary>
    /// Wraps a does-not-match regex over the last response body, so a null or empty pattern matches
    /// every response.
    /// </summary>
    private readonly IHttpWaitAndRetrySubCondition m_RegexCondition;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResponseContentDoesNotMatch"/> class.
    /// </summary>
    public ResponseContentDoesNotMatch(string p_ExceptPattern)
      : this(new RegexDoesNotMatchSubCondition(p_ExceptPattern, retryInfo => retryInfo.LastResponseBody))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ResponseContentDoesNotMatch"/> class.
    /// </summary>
    /// <param name="p_RegexDoesNotMatchCondition"><see cref="RegexDoesNotMatchSubCondition"/> instance to execute the regex.</param>
    internal ResponseContentDoesNotMatch(IHttpWaitAndRetrySubCondition p_RegexDoesNotMatchCondition)
    {
      // The internal constructor allows any sub condition to be injected, which eases substitution
      // in tests.
      Precondition.NotNull(p_RegexDoesNotMatchCondition, () => p_RegexDoesNotMatchCondition);

      m_RegexCondition = p_RegexDoesNotMatchCondition;
    }

    /// <summary>
    /// Executes the sub condition logic to match the value of the property on the specified <paramref name="p_RetryInfo"/> parameter.
    /// </summary>
    /// <param name="p_RetryInfo">The <see cref="HttpRetryInfo"/> instance containing the property to use for evaluation.</param>
    /// <returns>
    /// True if the value of the property matched the expected value; otherwise, false.
    /// </returns>
    public bool IsMatching(HttpRetryInfo p_RetryInfo)
    {
      // Unlike its sibling classes, no null check on the retry info is made here before
      // delegating.
      return m_RegexCondition.IsMatching(p_RetryInfo);
    }
  }
}
