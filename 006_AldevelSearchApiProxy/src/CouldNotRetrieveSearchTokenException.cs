using System;
using System.Net;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Search.Api.Proxy
{
  /// <summary>
  /// Thrown when the proxy fails to retrieve a Search token.
  /// </summary>
  public class CouldNotRetrieveSearchTokenException : AldevelSearchProviderException
  {
    /// <summary>
    /// Gets the response <see cref="ProxyResponse.Data"/> of the request.
    /// </summary>
    public string ResponseData { get; private set; }

    /// <summary>
    /// Gets the <see cref="ProxyResponse.ErrorCode"/> of the request.
    /// </summary>
    public HttpStatusCode ErrorCode { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CouldNotRetrieveSearchTokenException"/> class.
    /// </summary>
    /// <param name="p_Message">The exception message.</param>
    /// <param name="p_StatusCode">The request status code.</param>
    /// <param name="p_ExceptionData">The request exception data.</param>
    /// <param name="p_InnerException">The inner exception.</param>
    public CouldNotRetrieveSearchTokenException(string p_Message, HttpStatusCode p_StatusCode, string p_ExceptionData, Exception p_InnerException) : base(p_Message, p_InnerException)
    {
      // The status code and response body are kept apart from the message so a caller can act on
      // the service's reply without parsing text.
      ErrorCode = p_StatusCode;
      ResponseData = p_ExceptionData;
    }
  }
}
