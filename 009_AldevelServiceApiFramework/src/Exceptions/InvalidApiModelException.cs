/*
 * Exception for a rejected request model, always carrying 412 Precondition Failed and
 * INVALID_PAYLOAD; the parameterless constructor uses a fixed default message as the details.
 */
using System.Net;

namespace Aldevel.Service.Api.Framework.Exceptions
{
  public class InvalidApiModelException : AldevelApiException
  {
    private const string DEFAULT_MESSAGE = "The received model is invalid or has invalid parameter.";

    public InvalidApiModelException(string p_Details)
      : base(HttpStatusCode.PreconditionFailed, "INVALID_PAYLOAD", p_Details)
    {
    }

    public InvalidApiModelException()
      : base(HttpStatusCode.PreconditionFailed, "INVALID_PAYLOAD", "The received model is invalid or has invalid parameter.")
    {
    }
  }
}
