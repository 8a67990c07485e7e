/*
 * Turns an AldevelApiException into an HTTP response. The status code comes from the exception,
 * and the Error body carries the exception's text error code, its message and the request's
 * correlation id as a string.
 */
using System.Net.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Errors;
using Aldevel.Service.Api.Framework.Wrappers;
using System;
using System.Linq.Expressions;

namespace Aldevel.Service.Api.Framework.Exceptions.Factory
{
  public class AldevelApiExceptionResponseMessageFactory : IHttpResponseMessageFactory<AldevelApiException>
  {
    public HttpResponseMessage Create(AldevelApiException p_Exception, IHttpRequestMessage p_Request)
    {
      // Both arguments are checked before any response is built.
      Precondition.NotNull(p_Exception, () => p_Exception);
      Precondition.NotNull(p_Request, () => p_Request);
      return p_Request.CreateResponse<Error>(p_Exception.StatusCode, this.CreateError(p_Exception, p_Request));
    }

    private Error CreateError(AldevelApiException p_Exception, IHttpRequestMessage p_Request)
    {
      return new Error(p_Exception.TextErrorCode, p_Exception.Message, p_Request.GetCorrelationId().ToString());
    }
  }
}
