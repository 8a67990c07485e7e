using System;
using System.Net;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;

namespace Aldevel.CloudPlatformClientBase.Pipelines
{
  /// <summary>
  /// Rest exception pipeline's arguments.
  /// </summary>
  public class RestExceptionPipelineArgs : AbstractAldevelPipelineArgs
  {
    /// <summary>
    /// Gets the pipeline's name.
    /// </summary>
    public override string PipelineName { get; protected set; }

    /// <summary>
    /// Gets or sets a value whether the args are valid or not.
    /// </summary>
    public override bool IsValid { get; set; }

    /// <summary>
    /// Gets or sets a value that indicates if the action was a success.
    /// </summary>
    public bool IsSuccessful { get; set; }

    /// <summary>
    /// Gets the Http method of the rest call.
    /// </summary>
    public string RequestMethod { get; protected set; }
    
    /// <summary>
    /// Gets the request uri of the rest call.
    /// </summary>
    public string RequestUri { get; protected set; }

    /// <summary>
    /// Gets the request content of the rest call.
    /// </summary>
    public string RequestContent { get; protected set; }

    /// <summary>
    /// Gets the response content of the rest call.
    /// </summary>
    public string ResponseContent { get; protected set; }

    /// <summary>
    /// Gets handler that can call the CloudPlatformClient.
    /// </summary>
    public Func<string, string, string, string> RestCallHandler { get; protected set; }

    /// <summary>
    /// Gets handler that will be triggered when the rest call is pipeline.
    /// </summary>
    public Action RestActionPerformed
    {
      // Each read builds a new delegate; invoking it replaces ResponseContent with whatever the
      // handler returns for the stored method, uri and content.
      get
      {
        return () =>
        {
          // Exceptions from the handler are not caught here, so a failed call leaves
          // ResponseContent unchanged and reaches the caller of the action.
          ResponseContent = RestCallHandler(RequestMethod, RequestUri, RequestContent);
        };
      }
    }

    /// <summary>
    /// Gets the exception's status code.
    /// </summary>
    public HttpStatusCode ExceptionStatusCode { get; protected set; }

    /// <summary>
    /// Initialize a new <see cref="RestExceptionPipelineArgs"/> instance.
    /// </summary>
    /// <param name="p_PipelineName">The pipeline's name.</param>
    /// <param name="p_ExceptionStatusCode">The exception's status code.</param>
    /// <param name="p_RequestMethod">The request http method.</param>
    /// <param name="p_RequestUri">The Uri of the request.</param>
    /// <param name="p_RequestContent">The request content.</param>
    /// <param name="p_RestCallHandler">The handler that can make the rest call.</param>
    public RestExceptionPipelineArgs(string p_PipelineName, HttpStatusCode p_ExceptionStatusCode, string p_RequestMethod, string p_RequestUri, string p_RequestContent, Func<string, string, string, string> p_RestCallHandler)
    {
      // Request content is not checked, so bodiless calls can pass null or an empty string through
      // to the handler.
      Precondition.NotEmpty(p_PipelineName, () => p_PipelineName);
      // HttpStatusCode is a value type, so this check cannot fail; it only documents that a status
      // code is expected.
      Precondition.NotNull(p_ExceptionStatusCode, () => p_ExceptionStatusCode);
      Precondition.NotEmpty(p_RequestMethod, () => p_RequestMethod);
      Precondition.NotEmpty(p_RequestUri, () => p_RequestUri);
      Precondition.NotNull(p_RestCallHandler, () => p_RestCallHandler);

      PipelineName = p_PipelineName;
      ExceptionStatusCode = p_ExceptionStatusCode;
      RequestMethod = p_RequestMethod;
      RequestUri = p_RequestUri;
      RequestContent = p_RequestContent;
      RestCallHandler = p_RestCallHandler;

      // Args start valid but unsuccessful; a processor that sets IsSuccessful marks the call as
      // recovered.
      IsValid = true;
      IsSuccessful = false;
    }
  }
}
