/*
 * Turns any exception into a 500 Internal Server Error response whose Error body holds a fixed
 * SERVER_ERROR code, a generic message and the request's correlation id.
 */
using System;
using System.Net;
using System.Net.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Errors;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Exceptions.Factory
{
  public class ExceptionResponseMessageFactory : IHttpResponseMessageFactory<System.Exception>
  {
    public HttpResponseMessage Create(System.Exception p_Exception, IHttpRequestMessage p_Request)
    {
      Precondition.NotNull(p_Exception, () => p_Exception);
      Precondition.NotNull(p_Request, () => p_Request);
      return p_Request.CreateResponse<Error>(HttpStatusCode.InternalServerError, this.CreateError(p_Request));
    }

    private Error CreateError(IHttpRequestMessage p_Request)
    {
      // The exception's own message is not placed in the body, so the correlation id is what ties
      // this response to the failure.
      return new Error("SERVER_ERROR", "Something went wrong. Please contact your administrator.", p_Request.GetCorrelationId().ToString());
    }
  }
}
