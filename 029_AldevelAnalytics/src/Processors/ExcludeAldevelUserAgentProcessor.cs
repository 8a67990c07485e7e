/*
 * Checks on each pipeline run whether the current HTTP request carries an Aldevel user agent.
 * Process gets the current context from the provider, then checks in order that the context
 * exists, that its request exists, and that the user agent is non-empty. Only then does it ask the
 * resolver. Any failed check leaves the pipeline running. The public constructor supplies default
 * provider and resolver instances, while the internal one takes any implementations.
 */
using Aldevel.Framework.Http;
using Aldevel.Framework.Processor;
using Aldevel.Framework.CNL;
using Sitecore.Pipelines;

namespace Aldevel.Analytics.Processors
{
  /// <summary>
  /// Aborts the pipeline for requests whose user agent the resolver recognises as Aldevel's; every
  /// other request continues.
  /// </summary>
  public class ExcludeAldevelUserAgentProcessor : IProcessor<PipelineArgs>
  {
    private readonly IHttpContextProvider m_HttpContextProvider;
    private readonly IHttpRequestUserAgentResolver m_HttpRequestUserAgentResolver;

    public ExcludeAldevelUserAgentProcessor()
      : this(new HttpContextProvider(), new HttpRequestUserAgentResolver())
    {
    }

    internal ExcludeAldevelUserAgentProcessor(IHttpContextProvider p_HttpContextProvider,
      IHttpRequestUserAgentResolver p_HttpRequestUserAgentResolver)
    {
      Precondition.NotNull(() => p_HttpContextProvider);
      Precondition.NotNull(() => p_HttpRequestUserAgentResolver);

      m_HttpContextProvider = p_HttpContextProvider;
      m_HttpRequestUserAgentResolver = p_HttpRequestUserAgentResolver;
    }

    public void Process(PipelineArgs p_Args)
    {
      Precondition.NotNull(() => p_Args);

      var l_HttpContext = m_HttpContextProvider.GetCurrent();

      // The && short-circuits, so IsAldevelUserAgent never sees a null context or request.
      if (IsContextValid(l_HttpContext) && IsAldevelUserAgent(l_HttpContext.Request))
      {
        p_Args.AbortPipeline();
      }
    }

    private bool IsContextValid(IHttpContext p_HttpContext)
    {
      return p_HttpContext != null && p_HttpContext.Request != null;
    }

    private bool IsAldevelUserAgent(IHttpRequest p_HttpRequest)
    {
      // A null or empty user agent counts as not Aldevel, and the resolver is not called in that
      // case.
      return HttpContextHasUserAgent(p_HttpRequest) &&
             m_HttpRequestUserAgentResolver.IsAldevelUserAgent(p_HttpRequest.UserAgent);
    }

    private bool HttpContextHasUserAgent(IHttpRequest p_HttpRequest)
    {
      return !string.IsNullOrEmpty(p_HttpRequest.UserAgent);
    }
  }
}
