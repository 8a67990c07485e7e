/*
 * Retry action processor that lets a failed pipeline go on, writing the configured ResponseContent
 * and StatusCode into the args and logging that choice at INFO.
 */
using System.Net;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;

namespace Aldevel.Framework.Utils.Rest.RetryActions
{
  public class Continue : IProcessor<HttpWaitAndRetryActionArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public string ResponseContent { get; set; }
    public string StatusCode { get; set; }

    public void Process(HttpWaitAndRetryActionArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // ResponseContent falls back to an empty string so later steps see no null body.
      p_Args.Continue           = true;
      p_Args.ResponseContent    = ResponseContent ?? "";
      p_Args.ResponseStatusCode = ParseStatusCode(StatusCode);

      s_Logger.Info("The pipeline \"{0}\" failed to execute properly but is configured to continue. Setting the response status code to \"{1}\" ({2}).", p_Args.PipelineName, p_Args.ResponseStatusCode, (int)p_Args.ResponseStatusCode);
    }

    /// <summary>
    /// A null or non-numeric value yields OK; any integer is cast even if it is not a named code,
    /// so "599" gives status 599.
    /// </summary>
    private HttpStatusCode ParseStatusCode(string p_StatusCode)
    {
      HttpStatusCode statusCode = HttpStatusCode.OK;
      int parsedStatusCode;

      if (int.TryParse(p_StatusCode, out parsedStatusCode)) {
        statusCode = (HttpStatusCode)parsedStatusCode;
      }

      return statusCode;
    }
  }
}
