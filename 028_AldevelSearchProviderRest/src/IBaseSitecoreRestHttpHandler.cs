using System;
using System.IO;
using System.Text;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Http;
using Aldevel.Framework.Items;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.SearchProvider.Rest.Pipelines;
using Aldevel.Search.Api.Proxy;

namespace Aldevel.SearchProvider.Rest
{
  /// <summary>
  /// Contract for the web endpoint handler: it serves requests, reshapes the search engine's
  /// response through a pipeline and maps users to search identities per index.
  /// </summary>
  public interface IBaseSitecoreRestHttpHandler
  {
    /// <summary>
    /// Gets or sets the <see cref="AldevelIndexConfiguration"/> configuration.
    /// </summary>
    AldevelIndexConfiguration IndexConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="RestEndpointConfiguration"/> configuration.
    /// </summary>
    RestEndpointConfiguration Configuration { get; set; }

    /// <summary>
    /// Executes the default override response pipeline.
    /// </summary>
    /// <param name="p_ResponseStream">The RESTful response stream.</param>
    /// <param name="p_ResponseStreamEncoding">The encoding of the RESTful response stream.</param>
    /// <param name="p_ResponseContentEncoding">The encoding of the RESTful response content.</param>
    /// <param name="p_CreateProcessRestPipelineArguments">The CreateProcessRestPipelineArguments to execute the default override response pipeline.</param>
    /// <returns>The processed RESTful response.</returns>
    Stream ExecuteOverrideResponsePipeline(
      Stream p_ResponseStream, Encoding p_ResponseStreamEncoding, string p_ResponseContentEncoding, Func<string, AldevelProcessRestJsonResponseArgs> p_CreateProcessRestPipelineArguments);

    /// <summary>
    /// Gets the search user identities associated to the given indexName.
    /// </summary>
    /// <param name="p_UserIds"><see cref="UserID"/>s extracted from the user's <see cref="Framework.Security.Identity"/>.</param>
    /// <param name="p_IndexName">The indexName.</param>
    /// <returns>The search user identities.</returns>
    UserID[] GetSearchUserIdentities(UserID[] p_UserIds, string p_IndexName);

    /// <summary>
    /// Gets the SecurityProviderName associated to the given indexName.
    /// </summary>
    /// <param name="p_IndexName">The indexName.</param>
    /// <returns>The SecurityProviderName.</returns>
    string GetSecurityProviderName(string p_IndexName);

    /// <summary>
    /// Handles the request.
    /// </summary>
    /// <param name="p_HttpContext">The HTTP context.</param>
    void HandleRequest(IHttpContext p_HttpContext);

    /// <summary>
    /// Gets the transformed response stream.
    /// </summary>
    /// <param name="p_HttpResponse">The RESTful query response.</param>
    /// <param name="p_OriginalResponseStream">The original response stream.</param>
    /// <param name="p_CreateProcessRestPipelineArguments">The CreateProcessRestPipelineArguments to execute the default override response pipeline.</param>
    /// <returns>The transformed response stream.</returns>
    Stream TransformResponseStream(IHttpResponse p_HttpResponse, Stream p_OriginalResponseStream, Func<string, AldevelProcessRestJsonResponseArgs> p_CreateProcessRestPipelineArguments);
  }
}
