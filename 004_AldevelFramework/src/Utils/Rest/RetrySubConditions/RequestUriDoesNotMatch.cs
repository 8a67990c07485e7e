using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  /// <summary>
  /// Evaluates the content of the request URI to match or not a specified <see cref="Regex"/>.
  /// </summary>
  /// <seealso cref="IHttpWaitAndRetrySubCondition" />
  public class RequestUriDoesNotMatch : IHttpWaitAndRetrySubCondition
  {
    /// <summary>
    /// Wraps a does-not-match regex over the request URI, so a null or empty pattern matches every
    /// request.
    /// </summary>
    private readonly IHttpWaitAndRetrySubCondition m_RegexCondition;

    /// <summary>
    /// Initializes a new instance of the <see cref="RequestUriDoesNotMatch"/> class.
    /// </summary>
    public RequestUriDoesNotMatch(string p_ExceptPattern)
      : this(new RegexDoesNotMatchSubCondition(p_ExceptPattern, retryInfo => retryInfo.RequestUri))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RequestUriDoesNotMatch"/> class.
    /// </summary>
    /// <param name="p_RegexDoesNotMatchCondition"><see cref="RegexDoesNotMatchSubCondition"/> instance to execute the regex.</param>
    internal RequestUriDoesNotMatch(IHttpWaitAndRetrySubCondition p_RegexDoesNotMatchCondition)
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
      // Evaluation is delegated entirely; this class only picks the URI as the value to test.
      Precondition.NotNull(p_RetryInfo, () => p_RetryInfo);

      return m_RegexCondition.IsMatching(p_RetryInfo);
    }
  }
}
