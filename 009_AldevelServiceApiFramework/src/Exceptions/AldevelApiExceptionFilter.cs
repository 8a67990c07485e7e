/*
 * Web API exception filter that replaces the response of any action that throws. It wraps the raw
 * request through the factory and passes the wrapper, together with the thrown exception, to the
 * exception handler, which builds the response. The parameterless constructor supplies default
 * collaborators so the attribute can be applied directly.
 */
using System.Web.Http.Filters;

using Aldevel.Service.Api.Framework.Exceptions.Handlers;
using Aldevel.Service.Api.Framework.Wrappers;

using Precondition = Aldevel.Framework.CNL.Precondition;

namespace Aldevel.Service.Api.Framework.Exceptions
{
  public class AldevelApiExceptionFilter : ExceptionFilterAttribute
  {
    private readonly IHttpRequestMessageFactory   m_HttpRequestMessageFactory;
    private readonly IExceptionHandler            m_ExceptionHandler;

    public AldevelApiExceptionFilter()
      : this(new HttpRequestMessageFactory(), new ExceptionHandler())
    {
    }

    internal AldevelApiExceptionFilter(IHttpRequestMessageFactory p_HttpRequestMessageFactory, IExceptionHandler p_ExceptionHandler)
    {
      Precondition.NotNull(p_HttpRequestMessageFactory, () => p_HttpRequestMessageFactory);
      Precondition.NotNull(p_ExceptionHandler, () => p_ExceptionHandler);

      m_HttpRequestMessageFactory = p_HttpRequestMessageFactory;
      m_ExceptionHandler = p_ExceptionHandler;
    }

    public override void OnException(HttpActionExecutedContext p_Context)
    {
      IHttpRequestMessage request = m_HttpRequestMessageFactory.CreateHttpRequestMessageWrapper(p_Context.Request);
      // Setting Response makes Web API send this message to the client instead of the unhandled
      // exception.
      p_Context.Response = m_ExceptionHandler.HandleResponseMessage(p_Context.Exception, request);
    }
  }
}
