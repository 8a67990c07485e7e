/*
 * Builds a request for a URL, either as a System.Net HttpWebRequest or as the framework's
 * IHttpWebRequest wrapper.
 */
using Aldevel.Framework.Http;
using System.Net;
using HttpWebRequest = System.Net.HttpWebRequest;

namespace Aldevel.SearchProvider.Processors
{
  public interface IHttpRequestBuilder
  {
    HttpWebRequest BuildHttpRequest(string p_Url);

    IHttpWebRequest BuildHttpWebRequest(string p_Url);
  }
}
