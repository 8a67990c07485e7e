using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClientBase.Pipelines
{
  /// <summary>
  /// Processor that handles retrying to make a rest call.
  /// </summary>
  public class WaitAndRetry : IProcessor<RestExceptionPipelineArgs>
  {
    /// <summary>
    /// Gets the <see cref="ILogger"/> associated to this class.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// HashSet containing the errors that will create a critical exception.
    /// </summary>
    private static readonly HashSet<string> s_CriticalExceptionErrorCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ACCESS_DENIED", "INVALID_TOKEN" };

    /// <summary>
    /// Contains the exception handler that will verity if a delay still hasn't been reached.
    /// </summary>
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;

    /// <summary>
    /// Gets or sets the groups of status codes that can be retried.
    /// </summary>
    public IList<WaitAndRetryStatusCodeGroup> StatusCodeGroups { get; set; }
    
    /// <summary>
    /// Lazily set by GetDefaultGroup; once set it stays on that group even if StatusCodeGroups is
    /// replaced later.
    /// </summary>
    private WaitAndRetryStatusCodeGroup m_DefaultGroup;

    /// <summary>
    /// Initialize a new instance of the <see cref="WaitAndRetry"/> processor.
    /// </summary>
    public WaitAndRetry() : this(CriticalExceptionHandler.Instance)
    {
    }

    /// <summary>
    /// Initialize a new instance of the <see cref="WaitAndRetry"/> processor.
    /// </summary>
    /// <param name="p_CriticalExceptionHandler">The critical exception handler.</param>
    internal WaitAndRetry(ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      // The internal constructor allows a different handler to be supplied, which decides when
      // access errors stop all retries.
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);
      
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;

      StatusCodeGroups = new List<WaitAndRetryStatusCodeGroup>();
    }
    
    /// <summary>
    /// Adds a <see cref="WaitAndRetryStatusCodeGroup"/> for consideration while handling the wait and retry.
    /// </summary>
    /// <param name="p_StatusCodeGroup">The <see cref="WaitAndRetryStatusCodeGroup"/> to add.</param>
    public void AddStatusCodeGroup(WaitAndRetryStatusCodeGroup p_StatusCodeGroup)
    {
      Precondition.NotNull(p_StatusCodeGroup, () => p_StatusCodeGroup);

      StatusCodeGroups.Add(p_StatusCodeGroup);
    }

    /// <summary>
    /// Adds the given status code to the default <see cref="StatusCodeGroups"/>.
    /// </summary>
    /// <param name="p_StatusCode">The status code to add to the default <see cref="StatusCodeGroups"/></param>
    public void AddStatusCode(string p_StatusCode)
    {
      HttpStatusCode statusCode;
      // Names or numeric strings that do not parse as HttpStatusCode are silently ignored, and
      // nothing prevents duplicates.
      if (Enum.TryParse(p_StatusCode, out statusCode))
      {
        GetDefaultGroup().StatusCodes.Add(statusCode);
      }
    }

    /// <summary>
    /// Processes the wait and retry processor.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(RestExceptionPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      if (!p_Args.IsSuccessful)
      {
        // Only the first lookup uses the original status; later iterations use the status from the
        // last failed retry, so a retry can move to another group.
        HttpStatusCode statusCode = p_Args.ExceptionStatusCode;

        // This map will contains all the retries numbers for each groups properties.
        var groupsRetriesCount = new Dictionary<WaitAndRetryStatusCodeGroup, int>();
        WaitAndRetryStatusCodeGroup statusCodeGroup;
        // Each group keeps its own counter, so the total number of calls can exceed any single
        // group's NumberOfRetry when the status alternates between groups.
        while (ShouldRetry(statusCode, groupsRetriesCount, out statusCodeGroup))
        {
          // Interval is passed in milliseconds and blocks the calling thread; a negative value
          // other than -1 makes Thread.Sleep throw.
          Thread.Sleep(statusCodeGroup.Interval);
          // The current count is passed before the increment, so retries are numbered from 0 up to
          // NumberOfRetry - 1.
          if (Retry(p_Args, groupsRetriesCount[statusCodeGroup], statusCodeGroup.NumberOfRetry, out statusCode))
          {
            p_Args.IsSuccessful = true;
            // Aborting stops later processors from running for a call that has already succeeded.
            p_Args.AbortPipeline();
            break;
          }
          groupsRetriesCount[statusCodeGroup]++;
        }
      }

      s_Logger.TraceExiting("Process");
    }

    /// <summary>
    /// Retries to make the rest call.
    /// </summary>
    /// <param name="p_Args">The pipeline arguments.</param>
    /// <param name="p_CurrentRetry">The retry number.</param>
    /// <param name="p_PossibleRetries">The number of retries possible.</param>
    /// <param name="p_StatusCode">Out parameters giving the status code of the exception when the rest call fails.</param>
    /// <returns>True when the rest call succeeds, otherwise false.</returns>
    private bool Retry(RestExceptionPipelineArgs p_Args, int p_CurrentRetry, int p_PossibleRetries, out HttpStatusCode p_StatusCode)
    {
      // Also the fallback for non-HTTP exceptions, so they only retry when NotFound is in some
      // group.
      p_StatusCode = HttpStatusCode.NotFound;
      bool restCallSucceeded = false;
      try
      {
        s_Logger.Debug($"Performing retry #{p_CurrentRetry}");
        p_Args.RestActionPerformed.Invoke();
        restCallSucceeded = true;
      }
      catch (Exception ex)
      {
        var httpClientException = ex as HttpClientException;
        p_StatusCode = httpClientException != null ? httpClientException.GetHttpStatusCode() : HttpStatusCode.NotFound;

        HandleInvalidTokenError(httpClientException);
        // Logged only; exceptions never escape Retry, and the loop decides whether to try again.
        HandleRetryFailure(p_CurrentRetry, p_PossibleRetries, p_Args, ex);
      }

      return restCallSucceeded;
    }

    /// <summary>
    /// Handles the retry failure.
    /// </summary>
    /// <param name="p_CurrentRetry">The retry number.</param>
    /// <param name="p_PossibleRetries">The total number of retries.</param>
    /// <param name="p_Args">The pipeline arguments.</param>
    /// <param name="p_Exception">The exception.</param>
    private void HandleRetryFailure(int p_CurrentRetry, int p_PossibleRetries, RestExceptionPipelineArgs p_Args, Exception p_Exception)
    {
      if (IsLastRetry(p_CurrentRetry, p_PossibleRetries))
      {
        s_Logger.Warn("Retries failed.", p_Exception);
      }
      else
      {
        s_Logger.Debug($"Retry #{p_CurrentRetry + 1}: {p_Args.RequestMethod} {p_Args.RequestUri} failed.", p_Exception);
      }
    }

    /// <summary>
    /// Handles the invalid token error.
    /// </summary>
    /// <param name="p_Exception">The HttpClientException</param>
    private void HandleInvalidTokenError(HttpClientException p_Exception)
    {
      // A null error code from the response body falls through harmlessly because the set lookup
      // is false.
      string errorCode = p_Exception != null ? p_Exception.GetResponseBodyObject().ErrorCode : "";
      if (s_CriticalExceptionErrorCodes.Contains(errorCode))
      {
        // Both ACCESS_DENIED and INVALID_TOKEN are reported under the same "ACCESS_DENIED" label.
        m_CriticalExceptionHandler.HandleException(p_Exception, "ACCESS_DENIED");
      }
    }

    /// <summary>
    /// Determines if there we are in the last retry.
    /// </summary>
    /// <param name="p_CurrentRetry">The current retry.</param>
    /// <param name="p_PossibleRetries">The possible retries.</param>
    /// <returns>True if we are in the last retry, otherwise false.</returns>
    private bool IsLastRetry(int p_CurrentRetry, int p_PossibleRetries)
    {
      // With 3 possible retries, retry index 2 is the last one; with 0 or 1, every retry counts as
      // last.
      return (p_CurrentRetry >= p_PossibleRetries - 1);
    }

    /// <summary>
    /// Gets the default <see cref="WaitAndRetryStatusCodeGroup"/> for the <see cref="WaitAndRetry"/> processor.
    /// </summary>
    /// <returns>Returns the default <see cref="WaitAndRetryStatusCodeGroup"/>.</returns>
    private WaitAndRetryStatusCodeGroup GetDefaultGroup()
    {
      if (m_DefaultGroup == null)
      {
        // There should only be one.
        if (StatusCodeGroups.Any())
        {
          // The first configured group becomes the default, so codes added through AddStatusCode
          // join whatever group was added first.
          m_DefaultGroup = StatusCodeGroups.First();
        }
        else
        {
          // A created default group has NumberOfRetry and Interval of 0, so its codes are never
          // retried until those are set.
          m_DefaultGroup = new WaitAndRetryStatusCodeGroup();
          StatusCodeGroups.Add(m_DefaultGroup);
        }
      }

      return m_DefaultGroup;
    }

    /// <summary>
    /// Determines if we should redo the rest cal based on <paramref name="p_StatusCode"/> and <paramref name="p_GroupsRetries"/>.
    /// </summary>
    /// <param name="p_StatusCode">The status code.</param>
    /// <param name="p_GroupsRetries">The groups retries.</param>
    /// <param name="p_StatusCodeGroup">The relevant group containing the property to use while retrying.</param>
    /// <returns>True if we should retry the rest call, otherwise false.</returns>
    private bool ShouldRetry(HttpStatusCode p_StatusCode, Dictionary<WaitAndRetryStatusCodeGroup, int> p_GroupsRetries, out WaitAndRetryStatusCodeGroup p_StatusCodeGroup)
    {
      p_StatusCodeGroup = FindStatusCodeGroup(p_StatusCode);

      try
      {
        // Checked before every attempt so that once a critical access error is recorded, pending
        // retries stop at once.
        m_CriticalExceptionHandler.ValidateDelay(s_CriticalExceptionErrorCodes);
      }
      catch (CriticalException)
      {
        return false;
      }

      // There are two conditions for not retrying :
      // 1) The status code was not found.
      // 2) There was no retries left.
      return p_StatusCodeGroup != null && CanRetry(p_GroupsRetries, p_StatusCodeGroup);
    }

    /// <summary>
    /// Finds the <see cref="WaitAndRetryStatusCodeGroup"/> that contains the <paramref name="p_StatusCode"/>.
    /// </summary>
    /// <param name="p_StatusCode">The <see cref="HttpStatusCode"/> the group should contain.</param>
    /// <returns>Returns the <see cref="WaitAndRetryStatusCodeGroup"/> that contains the <paramref name="p_StatusCode"/> or null if no group contains it.</returns>
    private WaitAndRetryStatusCodeGroup FindStatusCodeGroup(HttpStatusCode p_StatusCode)
    {
      // When a code is in several groups, the earliest group in the list wins.
      return StatusCodeGroups.FirstOrDefault(group => group.StatusCodes.Any(statusCode => statusCode == p_StatusCode));
    }

    /// <summary>
    /// Determines if you can retry depending on <paramref name="p_GroupsRetries"/> and <paramref name="p_StatusCodeGroup"/>.
    /// </summary>
    /// <param name="p_GroupsRetries">The groups the current retries.</param>
    /// <param name="p_StatusCodeGroup">The group of status' code.</param>
    /// <returns>True if we can still retry, otherwise false.</returns>
    private bool CanRetry(Dictionary<WaitAndRetryStatusCodeGroup, int> p_GroupsRetries, WaitAndRetryStatusCodeGroup p_StatusCodeGroup)
    {
      // Just in case the key was never initialized before.
      if (!p_GroupsRetries.ContainsKey(p_StatusCodeGroup))
      {
        // Counters start at 0 on first sight of a group, so a group with NumberOfRetry 0 is never
        // retried.
        p_GroupsRetries[p_StatusCodeGroup] = 0;
      }
      return p_GroupsRetries[p_StatusCodeGroup] < p_StatusCodeGroup.NumberOfRetry;
    }
  }
}
