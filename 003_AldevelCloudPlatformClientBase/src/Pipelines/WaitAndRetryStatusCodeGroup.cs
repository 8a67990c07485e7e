using System;
using System.Collections.Generic;
using System.Net;

namespace Aldevel.CloudPlatformClientBase.Pipelines
{
  /// <summary>
  /// Class that contains the properties to retry with <see cref="WaitAndRetry"/>.
  /// </summary>
  public class WaitAndRetryStatusCodeGroup
  {
    /// <summary>
    /// Gets or sets the number of retries.
    /// </summary>
    public int NumberOfRetry { get; set; }
    
    /// <summary>
    /// Gets or sets the interval of retries.
    /// </summary>
    public int Interval { get; set; }
    
    /// <summary>
    /// Gets or sets the status codes that the processor should retry the call for.
    /// </summary>
    public IList<HttpStatusCode> StatusCodes { get; set; } 

    /// <summary>
    /// Initialize a new instance of the <see cref="WaitAndRetryStatusCodeGroup"/> class.
    /// </summary>
    public WaitAndRetryStatusCodeGroup()
    {
      // Starts empty, so a new group matches no status until codes are added.
      StatusCodes = new List<HttpStatusCode>();
    }

    /// <summary>
    /// Adds the given status code.
    /// </summary>
    /// <param name="p_StatusCode">The status code to add.</param>
    public void AddStatusCode(string p_StatusCode)
    {
      HttpStatusCode statusCode;
      if (Enum.TryParse(p_StatusCode, out statusCode))
      {
        StatusCodes.Add(statusCode);
      }
    }
  }
}
