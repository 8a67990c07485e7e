/*
 * Turns a raw HttpRequestMessage into the IHttpRequestMessage wrapper.
 */
using System.Net.Http;

namespace Aldevel.Service.Api.Framework.Wrappers
{
  public interface IHttpRequestMessageFactory
  {
    IHttpRequestMessage CreateHttpRequestMessageWrapper(HttpRequestMessage p_Request);
  }
}
