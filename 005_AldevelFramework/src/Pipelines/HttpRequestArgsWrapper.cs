/*
 * Exposes two parts of Sitecore httpRequest pipeline arguments: the request's file path, read from
 * the HTTP context on each access, and aborting the pipeline so later processors do not run.
 */
using Aldevel.Framework.CNL;
using Sitecore.Pipelines.HttpRequest;

namespace Aldevel.Framework.Pipelines
{
  public class HttpRequestArgsWrapper : IHttpRequestArgs
  {
    private readonly HttpRequestArgs m_SitecoreHttpRequestArgs;

    public string RequestFilePath => m_SitecoreHttpRequestArgs.HttpContext.Request.FilePath;

    public HttpRequestArgsWrapper(HttpRequestArgs p_HttpRequestArgs)
    {
      Precondition.NotNull(p_HttpRequestArgs, () => () => p_HttpRequestArgs);

      m_SitecoreHttpRequestArgs = p_HttpRequestArgs;
    }

    public void AbortPipeline()
    {
      m_SitecoreHttpRequestArgs.AbortPipeline();
    }
  }
}
