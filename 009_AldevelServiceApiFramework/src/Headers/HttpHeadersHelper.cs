/*
 * Reads the request headers the service API relies on: the user name and password headers that
 * form the credentials, and the origin header that marks requests from the command center.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http.Headers;
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.Framework.Headers
{
  public class HttpHeadersHelper : IHttpHeadersHelper
  {
    private const string ALDEVEL_COMMAND_CENTER_ORIGIN = "Aldevel Command Center";

    /// <summary>
    /// Both the user name and the password headers are present and not empty.
    /// </summary>
    public bool ContainsValidCredentials(HttpRequestHeaders p_Headers)
    {
      return !string.IsNullOrEmpty(GetValue(p_Headers, HttpHeadersConstants.USERNAME_KEY)) && !string.IsNullOrEmpty(GetValue(p_Headers, HttpHeadersConstants.PASSWORD_KEY));
    }

    public Credentials GetUserCredentials(HttpRequestHeaders p_Headers)
    {
      // An absent header gives a null part in the returned credentials.
      return new Credentials(GetValue(p_Headers, HttpHeadersConstants.USERNAME_KEY), GetValue(p_Headers, HttpHeadersConstants.PASSWORD_KEY));
    }

    public bool IsAldevelOriginCommandCenter(NameValueCollection p_Headers)
    {
      // A null collection or a missing header compares as null and gives false; the value matches
      // regardless of case.
      return string.Equals(p_Headers?[HttpHeadersConstants.ALDEVEL_ORIGIN_KEY], ALDEVEL_COMMAND_CENTER_ORIGIN, StringComparison.OrdinalIgnoreCase);
    }

    private static string GetValue(HttpRequestHeaders p_Headers, string p_Name)
    {
      // Only the first value of a repeated header is used.
      return p_Headers != null && p_Headers.Contains(p_Name) ? p_Headers.GetValues(p_Name).FirstOrDefault() : null;
    }
  }
}
