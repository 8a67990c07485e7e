/*
 * Carries the outcome of exhausted retries to a group's failure actions and back. It starts from
 * the last recorded status, body and exception, with Continue false. Afterwards HttpWaitAndRetry
 * copies Continue, ResponseStatusCode, the exception message and ResponseContent back into the
 * pipeline args.
 */
using Aldevel.Framework.CNL;
using Sitecore.Pipelines;
using System.Net;
using System;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpWaitAndRetryActionArgs : PipelineArgs
    {
        #region P U B L I C  P R O P E R T I E S

        /// <summary>
        /// A failure action sets this to true to have the original call treated as successful.
        /// </summary>
        public bool Continue { get; set; }

        public Exception Exception { get; set; }

        public string PipelineName { get; set; }

        public string ResponseContent { get; set; }

        public HttpStatusCode ResponseStatusCode { get; set; }

        public HttpRetryInfo RetryInfo { get; private set; }

        #endregion

        #region C O N S T R U C T O R S

        public HttpWaitAndRetryActionArgs(HttpRetryInfo p_RetryInfo, Exception p_LastException)
        {
            Precondition.NotNull(p_RetryInfo, () => p_RetryInfo);
            Precondition.NotNull(p_LastException, () => p_LastException);

            RetryInfo = p_RetryInfo;
            Exception = p_LastException;
            Continue = false;
            ResponseContent = RetryInfo.LastResponseBody;
            ResponseStatusCode = RetryInfo.LastStatusCode;
        } 

        #endregion
    }
}
