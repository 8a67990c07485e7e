using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.Log;

using Sitecore.Diagnostics;

namespace Aldevel.Framework.Utils.Rest.RetrySubConditions
{
  /// <summary>
  /// Matches on the request method, compared ignoring case; an empty list matches every method.
  /// </summary>
  public class RequestMethodMatch : IHttpWaitAndRetrySubCondition
  {
    internal IEnumerable<string> RequestMethods { get; private set;}

    /// <param name="p_RequestMethods">
    /// Pipe ('|') separated strings of request methods names (ex: GET, POST, PUT, DELETE).
    /// Null or empty string will result in no condition applied. All request methods will match.
    /// </param>
    public RequestMethodMatch(string p_RequestMethods)
    {
      // For example "GET|POST" matches GET and post requests but not DELETE.
      RequestMethods = !string.IsNullOrEmpty(p_RequestMethods) ? p_RequestMethods.SplitPipeSeparatedString() : Enumerable.Empty<string>();
    }

    public bool IsMatching(HttpRetryInfo p_RetryInfo)
    {
      // Match all if no request functions are specified.
      return !RequestMethods.Any() || RequestMethods.Any(method => method.EqualsIgnoreCase(p_RetryInfo.RequestMethod));
    }
  }
}
