/*
 * Immutable error body sent in API replies; the constructor checks the code, details and
 * correlation id with Precondition.NotEmpty before assigning them, and the private setters keep
 * them fixed afterwards.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Errors
{
  public class Error
  {
    public string ErrorCode { get; private set; }

    public string Details { get; private set; }

    public string CorrelationId { get; private set; }

    public Error(string p_ErrorCode, string p_ErrorDetails, string p_CorrelationId)
    {
      Precondition.NotEmpty(p_ErrorCode, () => p_ErrorCode);
      Precondition.NotEmpty(p_ErrorDetails, () => p_ErrorDetails);
      Precondition.NotEmpty(p_CorrelationId, () => p_CorrelationId);
      this.ErrorCode = p_ErrorCode;
      this.Details = p_ErrorDetails;
      this.CorrelationId = p_CorrelationId;
    }
  }
}
