/*
 * Exposes the request file path of a Sitecore httpRequest pipeline's args and lets callers abort
 * that pipeline.
 */
using Aldevel.Framework.CNL;
using HttpRequestArgs = Sitecore.Pipelines.HttpRequest.HttpRequestArgs;

namespace Aldevel.Framework.Pipelines
{
  public class HttpRequestArgsWrapper : IHttpRequestArgs
  {
    private readonly HttpRequestArgs m_SitecoreHttpRequestArgs;

    public string RequestFilePath
    {
      get
      {
        // Read through the args' HttpContext on each access, with nothing cached.
        return m_SitecoreHttpRequestArgs.Context.Request.FilePath;
      }
    }

    public HttpRequestArgsWrapper(HttpRequestArgs p_HttpRequestArgs)
    {
      Precondition.NotNull(p_HttpRequestArgs, () => p_HttpRequestArgs);

      m_SitecoreHttpRequestArgs = p_HttpRequestArgs;
    }

    public void AbortPipeline()
    {
      m_SitecoreHttpRequestArgs.AbortPipeline();
    }
  }
}
