/*
 * Contract for checking whether request headers hold valid credentials, reading those credentials,
 * and testing name/value headers for a command-center origin.
 */
using System.Collections.Specialized;
using Aldevel.Service.Api.Framework.Security.Models;
using System.Net.Http.Headers;

namespace Aldevel.Service.Api.Framework.Headers
{
  public interface IHttpHeadersHelper
  {
    bool ContainsValidCredentials(HttpRequestHeaders p_Headers);

    Credentials GetUserCredentials(HttpRequestHeaders p_Headers);

    bool IsAldevelOriginCommandCenter(NameValueCollection p_Headers);
  }
}
