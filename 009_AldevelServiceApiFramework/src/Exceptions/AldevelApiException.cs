using System.Net;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Service.Api.Framework.Exceptions
{
  /// <summary>
  /// Carries the HTTP status and text code that AldevelApiExceptionResponseMessageFactory copies
  /// into the reply; the message becomes the error details.
  /// </summary>
  public class AldevelApiException : AldevelSearchProviderException
  {
    public HttpStatusCode StatusCode { get; private set; }

    public string TextErrorCode { get; private set; }

    /// <summary>
    /// p_ErrorDetails becomes the exception Message, which Error requires to be non-empty when the
    /// reply is built.
    /// </summary>
    public AldevelApiException(HttpStatusCode p_StatusCode, string p_ErrorCode, string p_ErrorDetails)
      : base(p_ErrorDetails)
    {
      this.StatusCode = p_StatusCode;
      this.TextErrorCode = p_ErrorCode;
    }
  }
}
