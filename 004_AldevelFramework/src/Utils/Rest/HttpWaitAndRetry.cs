/*
 * Retries a failed HTTP request as one step of a processor pipeline, waiting between attempts by
 * the delay that the matching group's retry strategy gives. Process builds retry info from the
 * failed arguments, then loops: it picks the first group matching the last failure, reads that
 * group's own attempt count, sleeps, and re-runs the request through the arguments. A success
 * marks the arguments successful and aborts the pipeline. A failure updates the last status and
 * body, so the next round may match another group with its own counter. When a matched group's
 * strategy stops, that group's failure actions set the final outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.Reflection;
using Aldevel.Framework.Processor;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpWaitAndRetry : IProcessor<HttpRetryExceptionPipelineArgs>
    {
        #region R E F E R E N C E S

        /// <summary>
        /// Receives responses whose error code is in the critical set, and is checked with that set
        /// before every retry decision.
        /// </summary>
        private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
        private HttpWaitAndRetryGroup m_DefaultGroup;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Matched case-insensitively against the error code parsed from a failed response body.
        /// </summary>
        private static readonly HashSet<string> s_CriticalExceptionErrorCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ACCESS_DENIED",
            "INVALID_TOKEN"
        };

        #endregion

        #region P U B L I C  P R O P E R T I E S
        internal IList<HttpWaitAndRetryGroup> Groups { get; private set; }

        #endregion

        /// <summary>
        /// Uses the shared handler instance; the internal overload lets a different handler be
        /// supplied, and rejects null.
        /// </summary>
        public HttpWaitAndRetry() : this(CriticalExceptionHandler.Instance) { }

        internal HttpWaitAndRetry(ICriticalExceptionHandler p_CriticalExceptionHandler)
        {
            Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);

            m_CriticalExceptionHandler = p_CriticalExceptionHandler;
            Groups = new List<HttpWaitAndRetryGroup>();
        }

        #region P U B L I C  M E T H O D S

        /// <summary>
        /// Registration order matters: the first group whose match test accepts a failure handles
        /// it.
        /// </summary>
        public void AddGroup(HttpWaitAndRetryGroup p_StatusCodeGroup)
        {
            Precondition.NotNull(p_StatusCodeGroup, () => p_StatusCodeGroup);

            Groups.Add(p_StatusCodeGroup);
        }

        public void Process(HttpRetryExceptionPipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            // Arguments that are already successful pass through untouched.
            if (!p_Args.IsSuccessful)
            {
                HttpRetryInfo l_RetryInfo = new HttpRetryInfo()
                {
                    LastResponseBody = p_Args.ExceptionMessage,
                    LastStatusCode = p_Args.ExceptionStatusCode,
                    RequestContent = p_Args.RequestContent,
                    RequestStreamContent = p_Args.RequestStreamContent,
                    RequestMethod = p_Args.RequestMethod,
                    RequestUri = p_Args.RequestUri
                };

                HttpStatusCode l_StatusCode;
                string l_ExceptionMessage;
                Exception l_LastException = null;

                // Attempts are counted per group. If the first failure is a 503 matched by group A
                // and a retry returns a status matched by group B, B starts at zero while A keeps
                // its count.
                Dictionary<HttpWaitAndRetryGroup, int> l_GroupsRetries = new Dictionary<HttpWaitAndRetryGroup, int>();

                HttpWaitAndRetryGroup l_GroupRetryReason = null;

                try
                {
                    TimeSpan l_NextWaitInterval;
                    // ValidateCriticalExceptions always returns true, so whether the loop
                    // continues depends on ShouldRetry alone.
                    while (ValidateCriticalExceptions() && ShouldRetry(l_RetryInfo, l_GroupsRetries, out l_GroupRetryReason, out l_NextWaitInterval))
                    {
                        Thread.Sleep(l_NextWaitInterval);

                        // The count passed is the number of failed retries already made for this
                        // group, starting at zero.
                        if (Retry(p_Args, l_GroupsRetries[l_GroupRetryReason], out l_StatusCode, out l_ExceptionMessage, out l_LastException))
                        {
                            p_Args.IsSuccessful = true;
                            p_Args.AbortPipeline();
                            break;
                        }
                        // Recording the new failure before the next ShouldRetry lets group
                        // matching follow the latest status and body.
                        l_RetryInfo.LastStatusCode = l_StatusCode;
                        l_RetryInfo.LastResponseBody = l_ExceptionMessage;
                        // Counted only after a failure, so the strategy is asked with 0, 1, 2 and
                        // so on. A strategy refusing at 3 gives three retries.
                        l_GroupsRetries[l_GroupRetryReason]++;
                    }
                }
                catch (CriticalException l_CriticalException)
                {
                    // A critical exception ends the loop at once. The group chosen last is kept,
                    // so its failure actions still run.
                    l_LastException = l_CriticalException;
                }


                if (!p_Args.IsSuccessful)
                {
                    // A non-null group here means retries for a matched group ran out or were
                    // stopped. That group's failure actions decide the final result. A strategy
                    // that allows no retry leaves the first failure as the last one.
                    if (l_GroupRetryReason != null)
                    {
                        HttpWaitAndRetryActionArgs l_OnRetriesFailedArgs =
                            new HttpWaitAndRetryActionArgs(l_RetryInfo, l_LastException ?? new Exception(p_Args.ExceptionMessage));

                        l_GroupRetryReason.ExecuteOnRetriesFailureActions(l_OnRetriesFailedArgs);

                        // The failure actions may recover the request: their Continue flag,
                        // status, exception message and content replace the pipeline's values.
                        p_Args.IsSuccessful = l_OnRetriesFailedArgs.Continue;
                        p_Args.ExceptionStatusCode = l_OnRetriesFailedArgs.ResponseStatusCode;
                        p_Args.ExceptionMessage = l_OnRetriesFailedArgs.Exception != null
                            ? l_OnRetriesFailedArgs.Exception.Message
                            : "";
                        p_Args.ResponseContent = l_OnRetriesFailedArgs.ResponseContent;
                        p_Args.AbortPipeline();
                    }
                    else if (l_LastException != null)
                    {
                        s_Logger.Warn("Retries failed. The last encountered exception was: ", l_LastException);
                    }
                    else
                    {
                        s_Logger.Debug("Retries failed. No suitable retry group found.");
                    }
                }
            }

            s_Logger.TraceExiting("Process");
        }

        #endregion

        #region P R I V A T E  M E T H O D S

        private bool Retry(HttpRetryExceptionPipelineArgs p_Args, int p_CurrentRetry, out HttpStatusCode p_StatusCode,
            out string p_ExceptionMessage, out Exception p_LastException)
        {
            // These defaults stand for an exception that is not an HttpClientException, which has
            // no status or response body.
            p_StatusCode = HttpStatusCode.NotFound;
            p_ExceptionMessage = "";
            p_LastException = null;
            bool l_Successful = false;

            try
            {
                s_Logger.Debug(
                    string.Format("Performing retry #{0}", p_CurrentRetry));
                p_Args.RestActionPerformed();
                l_Successful = true;
            }
            catch (Exception l_Exception)
            {
                p_LastException = l_Exception;
                HttpClientException l_HttpClientException = l_Exception as HttpClientException;

                p_StatusCode = l_HttpClientException != null ? l_HttpClientException.GetHttpStatusCode() : HttpStatusCode.NotFound;

                p_ExceptionMessage = l_HttpClientException != null ? l_HttpClientException.ResponseBody : "";

                // May hand the exception to the critical handler. If that throws a
                // CriticalException, the catch in Process ends the retries.
                HandleInvalidTokenError(l_HttpClientException);

                HandleRetryFailure(p_CurrentRetry, p_Args, l_Exception);
            }

            return l_Successful;
        }

        private void HandleRetryFailure(int p_CurrentRetry, HttpRetryExceptionPipelineArgs p_Args, Exception p_Exception)
        {
            // Numbers the failed attempt from one, so the first retry is logged as #1.
            string l_Message = string.Format("Retry #{0}: {1} {2} failed.",
                p_CurrentRetry + 1, p_Args.RequestMethod, p_Args.RequestUri);

            s_Logger.Debug(l_Message, p_Exception);
        }

        private void HandleInvalidTokenError(HttpClientException p_Exception)
        {
            // Only an HttpClientException has a body to parse. Both critical codes are reported to
            // the handler under the same ACCESS_DENIED label.
            string l_ErrorCode = p_Exception != null ? p_Exception.GetResponseBodyObject().ErrorCode : "";
            if (s_CriticalExceptionErrorCodes.Contains(l_ErrorCode))
            {
                m_CriticalExceptionHandler.HandleException(p_Exception, "ACCESS_DENIED");
            }
        }

        private HttpWaitAndRetryGroup CreateStatusCodeGroup()
        {
            return new HttpWaitAndRetryGroup();
        }

        private HttpWaitAndRetryGroup GetDefaultGroup()
        {
            if (m_DefaultGroup == null)
            {
                if (Groups.Any())
                {
                    m_DefaultGroup = Groups.First();
                }
                else
                {
                    m_DefaultGroup = CreateStatusCodeGroup();
                    Groups.Add(m_DefaultGroup);
                }    
            }

            return m_DefaultGroup;
        }

        private bool ShouldRetry(HttpRetryInfo p_RetryInfo, Dictionary<HttpWaitAndRetryGroup, int> p_GroupsRetries, 
            out HttpWaitAndRetryGroup p_StatusCodeGroup, out TimeSpan p_NextWaitInterval)
        {
            // The wait is only meaningful when true is returned.
            p_NextWaitInterval = TimeSpan.Zero;

            p_StatusCodeGroup = FindStatusCodeGroup(p_RetryInfo);

            int l_CurrentRetry = 0;
            // A group seen for the first time gets a zero entry, which Process later increments by
            // direct indexing.
            if (p_StatusCodeGroup != null && !p_GroupsRetries.TryGetValue(p_StatusCodeGroup, out l_CurrentRetry))
            {
                p_GroupsRetries[p_StatusCodeGroup] = l_CurrentRetry = 0;
            }

            return p_StatusCodeGroup != null && p_StatusCodeGroup.RetryStrategy.TryGetNextRetryDelay(l_CurrentRetry, out p_NextWaitInterval);
        }

        private bool ValidateCriticalExceptions()
        {
            m_CriticalExceptionHandler.ValidateDelay(s_CriticalExceptionErrorCodes);
            return true;
        }

        private HttpWaitAndRetryGroup FindStatusCodeGroup(HttpRetryInfo p_RetryInfo)
        {
            // The first group in the list that accepts the retry info wins; null when none match,
            // which stops the loop.
            HttpWaitAndRetryGroup l_GroupWithCorrectStatusCode = Groups.FirstOrDefault(group => group.IsMatch(p_RetryInfo));

            return l_GroupWithCorrectStatusCode;
        }
        
        #endregion
    }
}
