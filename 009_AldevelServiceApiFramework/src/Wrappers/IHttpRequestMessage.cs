/*
 * Gives access to a request's headers, builds responses with a status code and typed body, and
 * returns a Guid correlation id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Aldevel.Service.Api.Framework.Wrappers
{
  public interface IHttpRequestMessage
  {
    HttpRequestHeaders Headers { get; }
    HttpResponseMessage CreateResponse<T>(HttpStatusCode p_HttpStatusCode, T p_Object);
    Guid GetCorrelationId();
  }
}
