/*
 * Builds the HTTP response for a thrown exception by choosing between two response factories.
 * AldevelApiException and its subclasses go to the factory that keeps their status and error code,
 * and every other exception goes to the generic 500 factory. The public constructor wires in the
 * two default factories, while the internal one accepts any pair, both of which must be non-null.
 */
using System;
using System.Net.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Exceptions.Factory;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Exceptions.Handlers
{
  public class ExceptionHandler : IExceptionHandler
  {
    private readonly IHttpResponseMessageFactory<AldevelApiException> m_AldevelApiExceptionResponseFactory;
    private readonly IHttpResponseMessageFactory<System.Exception> m_ExceptionResponseFactory;

    public ExceptionHandler()
      : this(new AldevelApiExceptionResponseMessageFactory(), new ExceptionResponseMessageFactory())
    {
    }

    internal ExceptionHandler(IHttpResponseMessageFactory<AldevelApiException> p_AldevelApiExceptionResponseFactory, IHttpResponseMessageFactory<System.Exception> p_ExceptionResponseFactory)
    {
      Precondition.NotNull(p_AldevelApiExceptionResponseFactory, () => p_AldevelApiExceptionResponseFactory);
      Precondition.NotNull(p_ExceptionResponseFactory, () => p_ExceptionResponseFactory);
      this.m_AldevelApiExceptionResponseFactory = p_AldevelApiExceptionResponseFactory;
      this.m_ExceptionResponseFactory = p_ExceptionResponseFactory;
    }

    public HttpResponseMessage HandleResponseMessage(System.Exception p_Exception, IHttpRequestMessage p_Request)
    {
      Precondition.NotNull(p_Exception, () => p_Exception);
      Precondition.NotNull(p_Request, () => p_Request);
      // The is test also matches derived types, so a subclass of AldevelApiException keeps its own
      // status code.
      if (!(p_Exception is AldevelApiException))
        return this.m_ExceptionResponseFactory.Create(p_Exception, p_Request);
      else
        return this.m_AldevelApiExceptionResponseFactory.Create((AldevelApiException) p_Exception, p_Request);
    }
  }
}
