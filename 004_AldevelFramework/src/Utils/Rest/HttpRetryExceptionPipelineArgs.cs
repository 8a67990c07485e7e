using System;
using Aldevel.Framework.CNL;
using System.Net;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils.Rest.RetrySubConditions;
using Aldevel.Framework.Pipelines;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Carries a failed REST call through the retry pipeline: the request to repeat, the last
    /// failure, and the outcome.
    /// </summary>
    public class HttpRetryExceptionPipelineArgs: AbstractAldevelPipelineArgs
    {
        /// <summary>
        /// Gets the pipeline name.
        /// </summary>
        /// <value>
        /// The pipeline name.
        /// </value>
        public override string PipelineName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValid
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is successful.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is successful; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccessful
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the request method.
        /// </summary>
        /// <value>
        /// The request method.
        /// </value>
        public string RequestMethod
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the request URI.
        /// </summary>
        /// <value>
        /// The request URI.
        /// </value>
        public string RequestUri
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the request content.
        /// </summary>
        /// <value>
        /// The request content.
        /// </value>
        public string RequestContent
        {
            get;
            protected set;
        }

        public byte[] RequestStreamContent
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the content of the response.
        /// </summary>
        /// <value>
        /// The content of the response.
        /// </value>
        public string ResponseContent
        {
            get;
            set;
        }

        /// <summary>
        /// Delegate that re-sends the request. Each retry calls it again with the same stored
        /// method, URI and content.
        /// </summary>
        public RestCallHandlerDelegate RestCallHandler { get; protected set; }

        /// <summary>
        /// Gets the request.
        /// </summary>
        /// <value>
        /// The request.
        /// </value>
        public Action RestActionPerformed
        {
            get
            {
                // A new closure is returned on every get. Invoking it overwrites ResponseContent
                // with the handler's result, and any exception propagates to the caller.
                return () => ResponseContent = RestCallHandler.Invoke(RequestMethod, RequestUri, RequestContent, RequestStreamContent);
            }
        }

        /// <summary>
        /// Gets or sets the exception status code.
        /// </summary>
        /// <value>
        /// The exception status code.
        /// </value>
        public HttpStatusCode ExceptionStatusCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the exception messsage.
        /// </summary>
        /// <value>
        /// The exception messsage.
        /// </value>
        public string ExceptionMessage
        {
            get;
            set;
        }

        /// <summary>
        /// The pipeline name, method and URI must be non-empty. The message and handler must be
        /// non-null. Request content and stream content may be null.
        /// </summary>
        public HttpRetryExceptionPipelineArgs(string p_PipelineName, HttpStatusCode p_ExceptionStatusCode, string p_ExceptionMessage, 
            string p_RequestMethod, string p_RequestUri, string p_RequestContent, RestCallHandlerDelegate p_RestCallHandler,
            byte[] p_RequestStreamContent = null)
        {
            Precondition.NotEmpty(p_PipelineName, () => p_PipelineName);
            Precondition.NotNull(p_ExceptionStatusCode, () => p_ExceptionStatusCode);
            Precondition.NotNull(p_ExceptionMessage, () => p_ExceptionMessage);
            Precondition.NotEmpty(p_RequestMethod, () => p_RequestMethod);
            Precondition.NotEmpty(p_RequestUri, () => p_RequestUri); 
            Precondition.NotNull(p_RestCallHandler, () => p_RestCallHandler);

            PipelineName = p_PipelineName;
            ExceptionStatusCode = p_ExceptionStatusCode;
            ExceptionMessage = p_ExceptionMessage;
            RequestMethod = p_RequestMethod;
            RequestUri = p_RequestUri;
            RequestContent = p_RequestContent;
            RestCallHandler = p_RestCallHandler;
            RequestStreamContent = p_RequestStreamContent;
            // Args start valid and unsuccessful. A processor sets IsSuccessful once a retry or a
            // failure action succeeds.
            IsValid = true;
            IsSuccessful = false;
        }
    }
}
