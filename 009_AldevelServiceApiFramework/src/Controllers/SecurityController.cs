/*
 * Decides how an incoming request is authenticated and turns every validation failure into an HTTP
 * error response. When the headers helper reports valid credentials in the request headers, it
 * parses them and the security validator checks them; otherwise the validator checks the already
 * logged-in user. Both paths run through one wrapper that maps invalid credentials to 401, missing
 * permissions to 403 and any other exception to 500. Each failure is thrown as an
 * HttpResponseException whose Error body and response header carry the request's correlation id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Web.Http;

using Aldevel.Framework.Log;
using Aldevel.Service.Api.Framework.Errors;
using Aldevel.Service.Api.Framework.Headers;
using Aldevel.Service.Api.Framework.Security;
using Aldevel.Service.Api.Framework.Security.Exceptions;
using Aldevel.Service.Api.Framework.Security.Models;
using Aldevel.Service.Api.Framework.Wrappers;

using Precondition = Aldevel.Framework.CNL.Precondition;

namespace Aldevel.Service.Api.Framework.Controllers
{
  public class SecurityController : ISecurityController
  {
    /// <summary>
    /// Static and shared by all instances, so RequestHeaders is set right before each log call to
    /// tag the entry with the failing request's headers.
    /// </summary>
    private static readonly ILog4NetApiLogger s_Logger =
      AldevelLogManager.GetApiLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISecurityValidator m_SecurityValidator;
    private readonly IHttpHeadersHelper m_HeadersHelper;

    /// <summary>
    /// Wraps the permissions validator in a default SecurityValidator and uses the default headers
    /// helper.
    /// </summary>
    public SecurityController(IPermissionsValidator p_PermissionsValidator)
      : this(new SecurityValidator(p_PermissionsValidator), new HttpHeadersHelper())
    {
    }

    public SecurityController(ISecurityValidator p_SecurityValidator)
      : this(p_SecurityValidator, new HttpHeadersHelper())
    {
    }

    /// <summary>
    /// Internal constructor that lets both collaborators be supplied instead of the defaults.
    /// </summary>
    internal SecurityController(ISecurityValidator p_SecurityValidator, IHttpHeadersHelper p_HeadersHelper)
    {
      Precondition.NotNull(p_SecurityValidator, () => p_SecurityValidator);
      Precondition.NotNull(p_HeadersHelper, () => p_HeadersHelper);

      m_SecurityValidator = p_SecurityValidator;
      m_HeadersHelper = p_HeadersHelper;
    }

    public void ValidateSecurity(IHttpRequestMessage p_Request)
    {
      Precondition.NotNull(p_Request, () => p_Request);

      // Header credentials take precedence, so the logged-user check runs only when the helper
      // finds no valid credentials.
      if (ContainsCredentials(p_Request.Headers))
      {
        Credentials credentials = m_HeadersHelper.GetUserCredentials(p_Request.Headers);
        ValidateCredentials(p_Request, credentials);
      }
      else
      {
        ValidateLoggedUser(p_Request);
      }
    }

    private bool ContainsCredentials(HttpRequestHeaders p_Headers)
    {
      return m_HeadersHelper.ContainsValidCredentials(p_Headers);
    }

    private void ValidateCredentials(IHttpRequestMessage p_Request, Credentials p_Credentials)
    {
      ValidateWithExceptionHandling(p_Request, () => m_SecurityValidator.ValidateCredentials(p_Credentials));
    }

    private void ValidateLoggedUser(IHttpRequestMessage p_Request)
    {
      ValidateWithExceptionHandling(p_Request, () => m_SecurityValidator.ValidateLoggedUser());
    }

    /// <summary>
    /// The specific exception types are caught first so they map to 401 and 403; anything else
    /// falls through to the general catch.
    /// </summary>
    private void ValidateWithExceptionHandling(IHttpRequestMessage p_Request, Action p_ValidationAction)
    {
      try
      {
        p_ValidationAction();
      }
      catch (InvalidCredentialsException excp)
      {
        s_Logger.RequestHeaders = p_Request.Headers;
        s_Logger.Warn(excp.Message);
        ThrowHttpResponseException(p_Request, 
          HttpStatusCode.Unauthorized, 
          "INVALID_CREDENTIALS",
          excp.Message);
      }
      catch (InsufficientPermissionsException excp)
      {
        s_Logger.RequestHeaders = p_Request.Headers;
        // The role note goes only to the warning log; the client still receives just the exception
        // message.
        s_Logger.Warn("{0} {1}", excp.Message, "The user needs the Aldevel Configuration Admin role.");
        ThrowHttpResponseException(p_Request, 
          HttpStatusCode.Forbidden, 
          "INSUFFICIENT_PERMISSIONS",
          excp.Message);
      }
      catch (Exception excp)
      {
        // The original message and exception reach only the error log, while the 500 body carries
        // a fixed generic text.
        s_Logger.RequestHeaders = p_Request.Headers;
        s_Logger.Error(excp.Message, excp);
        ThrowHttpResponseException(p_Request, HttpStatusCode.InternalServerError, "SERVER_ERROR", 
          "Please check the Sitecore logs or contact an administrator.");
      }
    }

    private void ThrowHttpResponseException(IHttpRequestMessage p_Request, HttpStatusCode p_StatusCode, string p_ErrorCode, string p_ErrorDetails)
    {
      // The correlation id is placed in the Error body and again in a response header, so a client
      // can match the failure to server logs either way.
      var error = new Error(p_ErrorCode, p_ErrorDetails, p_Request.GetCorrelationId().ToString());

      HttpResponseMessage httpResponse = p_Request.CreateResponse(p_StatusCode, error);
      httpResponse.Headers.Add("x-AldevelCorrelation-Id", p_Request.GetCorrelationId().ToString());

      var httpResponseException = new HttpResponseException(httpResponse);

      throw httpResponseException;
    }
  }
}
