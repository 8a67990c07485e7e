/*
 * Retry sub-condition that holds when the last response status is in a pipe-separated list of
 * numeric codes, or always when the list is empty. Tokens that do not parse are skipped and
 * logged, warning once per distinct token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

using Sitecore.Diagnostics;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  public class ResponseStatusCodeMatch : IHttpWaitAndRetrySubCondition
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Static and shared by all instances, so a bad token warns once per process and logs at DEBUG
    /// afterwards.
    /// </summary>
    private static readonly IDictionary<string, bool> s_InvalidStatusCodes = new ConcurrentDictionary<string, bool>();

    internal IEnumerable<HttpStatusCode> StatusCodes { get; private set; }

    /// <param name="p_StatusCodes">
    /// Pipe ('|') separated strings of <see cref="HttpStatusCode"/> status codes.
    /// Null or empty string will result in no condition applied. All Status codes will match.
    /// </param>
    public ResponseStatusCodeMatch(string p_StatusCodes)
    {
      // ParseStatusCodes is an iterator, so parsing and invalid-token logging rerun each time
      // StatusCodes is enumerated, including in every IsMatching call.
      StatusCodes = ParseStatusCodes(p_StatusCodes);
    }

    public bool IsMatching(HttpRetryInfo p_RetryInfo)
    {
      Precondition.NotNull(p_RetryInfo, () => p_RetryInfo);

      // Match all if no status codes are specified.
      return !StatusCodes.Any() || StatusCodes.Contains(p_RetryInfo.LastStatusCode);
    }

    private IEnumerable<HttpStatusCode> ParseStatusCodes(string p_StatusCodes)
    {
      // Example: "500|abc||503" yields 500 and 503; the empty entry is dropped and "abc" is
      // logged.
      string[] statusCodes = (p_StatusCodes ?? "").Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

      foreach (string statusCode in statusCodes) {
        int parsedStatusCode;

        if (int.TryParse(statusCode, out parsedStatusCode)) {
          // Any integer is cast, even one with no named HttpStatusCode value.
          yield return (HttpStatusCode)parsedStatusCode;
        } else {
          LogInvalidStatusCode(statusCode);
        }
      }
    }

    private void LogInvalidStatusCode(string p_InvalidStatusCode)
    {
      bool haveAlreadyWarned;

      string message = string.Format(@"Invalid HTTP status code ""{0}"". Please verify the value of the ""statusCodes"" attribute for the retry group conditions.", p_InvalidStatusCode);

      if (!s_InvalidStatusCodes.TryGetValue(p_InvalidStatusCode, out haveAlreadyWarned)) {
        s_InvalidStatusCodes[p_InvalidStatusCode] = true;

        s_Logger.Warn(message);
      } else {
        s_Logger.Debug(message);
      }
    }
  }
}
