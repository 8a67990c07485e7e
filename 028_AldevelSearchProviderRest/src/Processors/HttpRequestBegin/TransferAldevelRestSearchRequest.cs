/*
 * HTTP request-begin processor that stops the Sitecore request pipeline for URLs at or under a
 * configured REST endpoint path. Its log message states that the REST endpoint handler takes those
 * requests. The Sitecore-typed Process wraps its args through HttpRequestArgsProvider and
 * delegates to the interface overload, which holds the logic. The parameterless constructor loads
 * the endpoint configuration once per instance. When no path is configured, nothing is intercepted
 * and a warning is logged, which a static flag keeps from repeating.
 */
using System;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Sitecore.Pipelines.HttpRequest;

namespace Aldevel.SearchProvider.Rest.Processors.HttpRequestBegin
{
  public class TransferAldevelRestSearchRequest : HttpRequestProcessor
  {
    // Constants ---------------------------------------------------------------
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Shared by every instance. Once set, later requests seen with an empty endpoint path log
    /// nothing further.
    /// </summary>
    private static bool s_LoggedRestEndpointNotConfiguredWarning;
    /// <summary>
    /// Read on every request. The path itself is trimmed per call in IsRestSearchEndpointRequest
    /// rather than once here.
    /// </summary>
    private readonly RestEndpointConfiguration m_Configuration;

    // Constructors ------------------------------------------------------------
    public TransferAldevelRestSearchRequest()
      : this(new RestEndpointConfigurationFactory().GetConfiguration())
    {
    }

    public TransferAldevelRestSearchRequest(RestEndpointConfiguration p_RestConfiguration)
    {
      Precondition.NotNull(() => p_RestConfiguration);
      
      m_Configuration = p_RestConfiguration;
    }

    // Methods -----------------------------------------------------------------
    public override void Process(HttpRequestArgs p_Args)
    {
      s_Logger.TraceEntering("Process(HttpRequestArgs)");
      Precondition.NotNull(() => p_Args);

      // The adapter lets the same logic run against IHttpRequestArgs, which the second overload
      // accepts directly.
      Process(HttpRequestArgsProvider.GetInstance(p_Args));

      s_Logger.TraceExiting("Process(HttpRequestArgs)");
    }

    public void Process(IHttpRequestArgs p_Args)
    {
      s_Logger.TraceEntering("Process(IHttpRequestArgs)");
      Precondition.NotNull(() => p_Args);

      // A null or empty configured path skips matching entirely and only leads to the one-time
      // warning.
      if (!string.IsNullOrEmpty(m_Configuration.RestEndpointPath))
      {
        if (IsRestSearchEndpointRequest(p_Args.RequestFilePath))
        {
          s_Logger.Debug("The path \"{0}\" was intercepted. Will be handled by the REST endpoint handler. Aborting the pipeline.", p_Args.RequestFilePath);
          // Aborting stops the remaining processors of this request pipeline for the current
          // request only.
          p_Args.AbortPipeline();
        }
      }
      else
      {
        EnsureRestEndpointConfigurationWarningIsLogged();
      }

      s_Logger.TraceExiting("Process(IHttpRequestArgs)");
    }

    private bool IsRestSearchEndpointRequest(string p_RequestFilePath)
    {
      s_Logger.TraceEntering("IsRestSearchEndpointRequest");

      // Both sides are trimmed of whitespace and trailing slashes. For example, a configured
      // "/api/search/ " and a request "/API/Search/" both become comparable as "/api/search"
      // ignoring case.
      string restEndpointPath = !string.IsNullOrEmpty(m_Configuration.RestEndpointPath) ? m_Configuration.RestEndpointPath.Trim().TrimEnd('/') : "";
      s_Logger.Trace("Rest endpoint path: \"{0}\", trimmed: \"{1}\".", m_Configuration.RestEndpointPath, restEndpointPath);

      string requestFilePath = !string.IsNullOrEmpty(p_RequestFilePath) ? p_RequestFilePath.Trim().TrimEnd('/') : "";
      s_Logger.Trace("Request path: \"{0}\", trimmed: \"{1}\".", p_RequestFilePath, requestFilePath);

      // A match is either the exact path or a path below it. The appended slash means
      // "/api/search/v2" matches "/api/search" while "/api/searchx" does not.
      var result = requestFilePath.EqualsIgnoreCase(restEndpointPath) || requestFilePath.StartsWithIgnoreCase(restEndpointPath + "/");

      s_Logger.TraceExiting("IsRestSearchEndpointRequest");

      return result;
    }

    /// <summary>
    /// Logs the missing-path warning the first time it is reached, then sets the static flag so
    /// later calls return early.
    /// </summary>
    private static void EnsureRestEndpointConfigurationWarningIsLogged()
    {
      if (s_LoggedRestEndpointNotConfiguredWarning)
      {
        return;
      }

      s_Logger.Warn("The configured REST endpoint path is either null or empty. Please verify the \"sitecore/contentSearch/configuration/restEndpointConfiguration/RestEndpointPath\" element.");
      s_LoggedRestEndpointNotConfiguredWarning = true;
    }
  }
}
