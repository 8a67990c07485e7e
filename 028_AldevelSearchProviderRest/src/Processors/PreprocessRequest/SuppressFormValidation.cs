/*
 * Preprocess-request processor that reads the request form early so ASP.NET request validation
 * runs at this point. It swallows the resulting validation exception when the raw URL starts with
 * any configured path, ignoring case. For other URLs the exception is rethrown. Paths live in
 * UrlPaths, which starts empty and grows through AddUrlPath or by assigning a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.Pipelines.PreprocessRequest;

namespace Aldevel.SearchProvider.Rest.Processors.PreprocessRequest
{
  public class SuppressFormValidation : PreprocessRequestProcessor
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    public IList<string> UrlPaths { get; set; }

    public SuppressFormValidation()
    {
      UrlPaths = new List<string>();
    }

    public void AddUrlPath(string p_UrlPath)
    {
      UrlPaths.Add(p_UrlPath);
    }

    public override void Process(PreprocessRequestArgs p_PreprocessRequestArgs)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(() => p_PreprocessRequestArgs);

      Process(new PreprocessRequestArgsWrapper(p_PreprocessRequestArgs));

      s_Logger.TraceExiting("Process");
    }

    internal void Process(IPreprocessRequestArgs p_PreprocessRequestArgs)
    {
      try
      {
        // The form is read only to trigger validation, and the returned collection is discarded.
        GetRequestForm(p_PreprocessRequestArgs);
      }
      catch (System.Web.HttpRequestValidationException)
      {
        var rawUrl = p_PreprocessRequestArgs.RequestRawUrl;
        // For example, a configured "/search" matches the raw URL "/Search/rest?q=1". With an
        // empty UrlPaths no URL matches and every validation error is rethrown.
        if (UrlPaths.Any(urlPath => rawUrl.StartsWith(urlPath, StringComparison.InvariantCultureIgnoreCase)))
        {
          return;
        }

        // A bare throw rethrows the original exception with its stack trace.
        throw;
      }
    }

    private System.Collections.Specialized.NameValueCollection GetRequestForm(IPreprocessRequestArgs p_Args)
    {
      return p_Args.RequestForm;
    }
  }
}
