/*
 * Sends requests aimed at the configured REST endpoint to that endpoint's handler and can rewrite
 * the JSON bodies of search responses through a pipeline. HandleRequest runs first: it may refuse
 * queries from quick view renderings, works out the request file path, moves the part after the
 * endpoint into PathInfo, and records in a thread-static flag whether the request is a search.
 * TransformResponseStream later reads that flag and, for JSON responses, sends the body through
 * ExecuteOverrideResponsePipeline. GetSearchUserIdentities and GetSecurityProviderName resolve an
 * index and run the identity pipeline. Configuration must be assigned before HandleRequest or
 * TransformResponseStream's flag is ever set.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Exceptions;
using Aldevel.SearchProvider.Rest.Pipelines;
using Sitecore.ContentSearch;
using UserID = Aldevel.Search.Api.Proxy.UserID;

namespace Aldevel.SearchProvider.Rest
{
  public class BaseSitecoreRestHttpHandler : IBaseSitecoreRestHttpHandler
  {
    /// <summary>
    /// Written only by SetEnableResponseOverridePipeline and read in TransformResponseStream; each
    /// thread keeps its own copy, which starts as false on a thread that never set it.
    /// </summary>
    [ThreadStatic]
    private static bool s_EnableResponseOverridePipeline;

    private static readonly ILogger s_Logger =
      AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Key in HttpContext.Items that GetRewrittenRequestFilePath checks for a URL rewritten before
    /// this handler ran.
    /// </summary>
    private const string SITECORE_REWRITTEN_URL_ITEM_KEY = "Sitecore.Web.RewriteModule.RewrittenUrl";
    private const string JSON_CONTENT_TYPE = "application/json";
    private const string CONTENT_ENCODING_HEADER = "Content-Encoding";
    private const string CONTENT_LENGTH_HEADER = "Content-Length";
    private const char SLASH = '/';

    private readonly IAuthenticationManager m_AuthenticationManager;
    private readonly ICompressedStreamHandler m_CompressedStreamHandler;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IIdentityConverter m_IdentityConverter;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly IAldevelContextProvider m_AldevelContextProvider;

    /// <summary>
    /// RestEndpointPath is the case-insensitive path prefix that marks endpoint requests; ApiKey
    /// and OrganizationId decide whether an organizationId parameter is appended to search queries.
    /// </summary>
    public RestEndpointConfiguration Configuration { get; set; }
    /// <summary>
    /// May be null; a null value or a null QueryConfiguration makes IsQuickViewRequestDenied treat
    /// quick view queries as denied.
    /// </summary>
    public AldevelIndexConfiguration IndexConfiguration { get; set; }

    /// <summary>
    /// Uses a new AldevelContextProvider; the internal overload below lets the context provider be
    /// supplied instead.
    /// </summary>
    public BaseSitecoreRestHttpHandler(IAuthenticationManager p_AuthenticationManager,
      ICompressedStreamHandler p_CompressedStreamHandler, IIdentityConverter p_IdentityConverter,
      IPipelineRunnerHandler p_PipelineRunnerHandler, IAldevelIndexFetcher p_AldevelIndexFetcher) :
        this(p_AuthenticationManager, p_CompressedStreamHandler, p_IdentityConverter,
          p_PipelineRunnerHandler, p_AldevelIndexFetcher, new AldevelContextProvider())
    {
    }

    internal BaseSitecoreRestHttpHandler(IAuthenticationManager p_AuthenticationManager,
      ICompressedStreamHandler p_CompressedStreamHandler, IIdentityConverter p_IdentityConverter,
      IPipelineRunnerHandler p_PipelineRunnerHandler, IAldevelIndexFetcher p_AldevelIndexFetcher, 
      IAldevelContextProvider p_AldevelContextProvider)
    {
      // Every dependency is required; a null argument fails here before any field is assigned.
      Precondition.NotNull(p_AuthenticationManager, "p_AuthenticationManager");
      Precondition.NotNull(p_CompressedStreamHandler, "p_CompressedStreamHandler");
      Precondition.NotNull(p_IdentityConverter, "p_IdentityConverter");
      Precondition.NotNull(p_PipelineRunnerHandler, "p_PipelineRunnerHandler");
      Precondition.NotNull(p_AldevelIndexFetcher, "p_AldevelIndexFetcher");
      Precondition.NotNull(p_AldevelContextProvider, "p_AldevelContextProvider");

      s_Logger.TraceEntering(".ctor");

      m_AuthenticationManager = p_AuthenticationManager;
      m_CompressedStreamHandler = p_CompressedStreamHandler;
      m_IdentityConverter = p_IdentityConverter;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_AldevelContextProvider = p_AldevelContextProvider;

      s_Logger.TraceExiting(".ctor");
    }

    public Stream ExecuteOverrideResponsePipeline(Stream p_ResponseStream, Encoding p_ResponseStreamEncoding, 
      string p_ResponseContentEncoding, Func<string, AldevelProcessRestJsonResponseArgs> p_CreateProcessRestPipelineArguments)
    {
      s_Logger.TraceEntering("ExecuteOverrideResponsePipeline");

      Precondition.NotNull(p_ResponseStream, "p_ResponseStream");
      Precondition.NotNull(p_CreateProcessRestPipelineArguments, "p_CreateProcessRestPipelineArguments");

      // The Content-Encoding header counts as compressed only if it parses, ignoring case, as a
      // CompressionMethod value; otherwise, null included, the stream is read as is.
      var isCompressed = Enum.TryParse(p_ResponseContentEncoding, true, out CompressionMethod compressionMethod);
      var responseSubStream = isCompressed ? m_CompressedStreamHandler.DecompressStream(p_ResponseStream, compressionMethod) : p_ResponseStream;
      var responseSubContent = responseSubStream.ConvertToString(p_ResponseStreamEncoding);

      s_Logger.Debug("Response content: " + responseSubContent.RemoveNewLines());

      // The factory builds the pipeline arguments from the decoded text; whatever JsonResponse
      // holds after the pipeline becomes the new body.
      var args = p_CreateProcessRestPipelineArguments.Invoke(responseSubContent);
      m_PipelineRunnerHandler.RunPipeline(args);

      var convertedStream = args.JsonResponse.ConvertToStream(p_ResponseStreamEncoding);
      // Re-encoding with the same text encoding and recompressing with the same method keeps the
      // body consistent with the response's existing Content-Encoding header.
      var returnedStream = isCompressed ? m_CompressedStreamHandler.CompressStream(convertedStream, compressionMethod) : convertedStream;

      s_Logger.TraceExiting("ExecuteOverrideResponsePipeline");
      return returnedStream;
    }

    public UserID[] GetSearchUserIdentities(UserID[] p_UserIdentities, string p_IndexName)
    {
      s_Logger.TraceEntering("GetSearchUserIdentities");

      Precondition.NotNull(p_UserIdentities, "p_UserIdentities");
      Precondition.NotEmpty(p_IndexName, "p_IndexName");

      // The active user is passed to the identity pipeline with the converted identities, the
      // index name and its security provider name.
      var user = m_AuthenticationManager.GetActiveUser();
      s_Logger.Debug("Active user name: " + user.Name);
      var identities = p_UserIdentities.SelectOrDefault(m_IdentityConverter.ConvertToIdentity).ToList();
      // GetSecurityProviderName throws if the index cannot be resolved or has no names builder, so
      // an unknown index fails before the pipeline runs.
      var getSearchUserIdentitiesArgs = new GetSearchUserIdentitiesArgs(user,identities,p_IndexName,GetSecurityProviderName(p_IndexName));

      m_PipelineRunnerHandler.RunPipeline(getSearchUserIdentitiesArgs);
      // Converting back after RunPipeline means the result reflects the identities list as it
      // stands once the pipeline has run.
      var userIdentities = identities.SelectOrDefault(m_IdentityConverter.ConvertToUserId).ToArray();

      s_Logger.Debug("Resolved user identities: " + string.Join(", ", userIdentities.Select(u => u.Name)));

      s_Logger.TraceExiting("GetSearchUserIdentities");
      return userIdentities;
    }

    public string GetSecurityProviderName(string p_IndexName)
    {
      s_Logger.TraceEntering("GetSecurityProviderName");

      Precondition.NotEmpty(p_IndexName, "p_IndexName");

      // Throws AldevelSearchProviderException when the fetcher finds no index of that name.
      var index = GetSearchIndexByName(p_IndexName);

      var indexNamesBuilder = GetIndexNamesBuilder(index as IProviderIndex);
      var securityProviderName = indexNamesBuilder.BuildCloudSecurityProviderName();

      s_Logger.Debug("Resolved security provider: " + securityProviderName);

      s_Logger.TraceExiting("GetSecurityProviderName");
      return securityProviderName;
    }

    public void HandleRequest(IHttpContext p_HttpContext)
    {
      s_Logger.TraceEntering("HandleRequest");

      Precondition.NotNull(p_HttpContext, "p_HttpContext");

      // Checked before any path work, so a denied request is never rewritten.
      if (IsQuickViewRequestDenied())
      {
        throw new SearchRequestDeniedException("The search query is forbidden because it originates from the Aldevel quick view. Please remove the search queries from the Aldevel quick view renderings.");
      }

      var rewrittenRequestPath = GetRewrittenRequestFilePath(p_HttpContext);
      var requestPath = p_HttpContext.Request.PathInfo.RemoveNewLines();
      var requestQueryString = p_HttpContext.Request.Url.Query.RemoveNewLines();

      // Reset at the start of every request so a value left on this thread by an earlier search
      // request cannot enable the response pipeline for this one.
      SetEnableResponseOverridePipeline(false);

      s_Logger.Debug("Original request fields: FilePath=\"" + rewrittenRequestPath + "\", PathInfo=\"" + requestPath + "\", QueryString=\"" + requestQueryString + "\"");

      // Rewriting happens only when a file path was found and PathInfo is still empty; a request
      // that already carries PathInfo is left untouched.
      if (!string.IsNullOrEmpty(rewrittenRequestPath) && string.IsNullOrEmpty(requestPath))
      {
        var aldevelRestPath = Configuration.RestEndpointPath;

        if (rewrittenRequestPath.StartsWith(aldevelRestPath, StringComparison.OrdinalIgnoreCase))
        {
          // The remainder after the endpoint path becomes PathInfo, with slashes trimmed from both
          // ends. For example, with endpoint "/aldevel/rest" and path "/aldevel/rest/search/",
          // PathInfo becomes "search".
          requestPath = rewrittenRequestPath.Substring(aldevelRestPath.Length).Trim(SLASH);
          // The leading '?' is removed before the query string goes to RewritePath.
          requestQueryString = requestQueryString.TrimStart('?');

          var isSearchRequest = p_HttpContext.Request.IsSearchRequest;

          if (isSearchRequest)
          {
            s_Logger.Debug("Request '" + rewrittenRequestPath + "' is a search request.");
          }

          SetEnableResponseOverridePipeline(isSearchRequest);

          // The organization parameter is added only to search requests and only when both ApiKey
          // and OrganizationId are non-empty; for example "q=test" with organization "org1"
          // becomes "q=test&organizationId=org1", and an empty query becomes
          // "&organizationId=org1".
          if (isSearchRequest && !string.IsNullOrEmpty(Configuration.ApiKey) &&
              !string.IsNullOrEmpty(Configuration.OrganizationId))
          {
            requestQueryString = requestQueryString + "&organizationId=" +
                                 HttpUtility.UrlEncode(Configuration.OrganizationId);
          }

          s_Logger.Debug("Rewriting request path with fields: FilePath=\"" + aldevelRestPath + "\", PathInfo=\"" + requestPath + "\", QueryString=\"" + requestQueryString + "\"");
          // The file path becomes the bare endpoint path, with the remainder carried in PathInfo
          // and the adjusted query string.
          p_HttpContext.RewritePath(aldevelRestPath, requestPath, requestQueryString);
        }
      }

      s_Logger.TraceExiting("HandleRequest");
    }

    public Stream TransformResponseStream(IHttpResponse p_HttpResponse, Stream p_OriginalResponseStream,
      Func<string, AldevelProcessRestJsonResponseArgs> p_CreateProcessRestPipelineArguments)
    {
      Precondition.NotNull(p_HttpResponse, "p_HttpResponse");
      Precondition.NotNull(p_OriginalResponseStream, "p_OriginalResponseStream");
      Precondition.NotNull(p_CreateProcessRestPipelineArguments, "p_CreateProcessRestPipelineArguments");

      s_Logger.TraceEntering("TransformResponseStream");

      var returnedResponseStream = p_OriginalResponseStream;

      // Runs only when this thread's flag is true and ContentType contains "application/json" as
      // an exact substring, so "application/json; charset=utf-8" also matches; otherwise the
      // original stream is returned unchanged.
      if (s_EnableResponseOverridePipeline && p_HttpResponse.ContentType.Contains(JSON_CONTENT_TYPE))
      {
        returnedResponseStream = ExecuteOverrideResponsePipeline(p_OriginalResponseStream, p_HttpResponse.ContentEncoding,
          p_HttpResponse.Headers[CONTENT_ENCODING_HEADER], p_CreateProcessRestPipelineArguments);
        // The rewritten body can differ in length from the original, so Content-Length is reset
        // from the new stream, written in invariant culture digits.
        p_HttpResponse.Headers[CONTENT_LENGTH_HEADER] = returnedResponseStream.Length.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      s_Logger.TraceExiting("TransformResponseStream");
      return returnedResponseStream;
    }

    /// <summary>
    /// Returns a non-null index or throws; callers never see a null index.
    /// </summary>
    private ISearchIndex GetSearchIndexByName(string p_IndexName)
    {
      var indexByName = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);

      if (indexByName == null)
      {
        throw new AldevelSearchProviderException("Unable to resolve the Aldevel index '" + p_IndexName + "'.");
      }

      s_Logger.Debug("Resolved index: " + indexByName.Name);
      return indexByName;
    }

    /// <summary>
    /// Returns the index's names builder, throwing AldevelSearchProviderException when it is null.
    /// </summary>
    private IIndexNamesBuilder GetIndexNamesBuilder(IProviderIndex p_Index)
    {
      var indexNamesBuilder = p_Index.IndexNamesBuilder;

      if (indexNamesBuilder == null)
      {
        throw new AldevelSearchProviderException("The IndexNamesBuilder instance is not defined for index " + p_Index.Name);
      }

      s_Logger.Debug($"Resolved index names builder: {indexNamesBuilder}");
      return indexNamesBuilder;
    }

    private bool IsQuickViewRequestDenied()
    {
      var isQuickView = false;
      var aldevelContext = m_AldevelContextProvider.GetCurrent();

      if (aldevelContext != null)
      {
        isQuickView = aldevelContext.IsRenderingQuickView;
      }

      // Quick view queries are allowed only when IndexConfiguration, its QueryConfiguration and
      // AllowQueriesFromQuickView are all present and true.
      var denyQuickView = IndexConfiguration == null
                          || IndexConfiguration.QueryConfiguration == null
                          || !IndexConfiguration.QueryConfiguration.AllowQueriesFromQuickView;

      s_Logger.Debug($"IsQuickView: {isQuickView}, DenyQuickView: {denyQuickView}");
      // Requests that do not come from a quick view rendering are never denied here. This includes
      // the case where no Aldevel context exists.
      return isQuickView && denyQuickView;
    }

    /// <summary>
    /// Returns FilePath when it already starts with the endpoint path; otherwise returns the
    /// rewritten URL stored in Items if that key exists, which may be null, and falls back to
    /// FilePath.
    /// </summary>
    private string GetRewrittenRequestFilePath(IHttpContext p_HttpContext)
    {
      var aldevelRestPath = Configuration.RestEndpointPath;
      var filePath = p_HttpContext.Request.FilePath.RemoveNewLines();

      if (filePath.StartsWith(aldevelRestPath, StringComparison.OrdinalIgnoreCase))
      {
        return filePath;
      }

      // We must verify if the Request item is rewrited by the Sitecore.Web.RewriteModule.EntryPoint because on some of
      // the Sitecore version (like 9.2) we are reloaded with the handler instead of the actual original handler
      return (p_HttpContext.Items?.Contains(SITECORE_REWRITTEN_URL_ITEM_KEY) ?? false) 
        ? p_HttpContext.Items[SITECORE_REWRITTEN_URL_ITEM_KEY]?.ToString() 
        : filePath;
    }

    private static void SetEnableResponseOverridePipeline(bool p_IsSearchRequest)
    {
      // The IHttpHandler is instanciate only one time while the process is alive (cached) so our
      // variable is ThreadStatic. The issue with this approach is that the thread which handle the
      // request is not the same when ending the request so we always get a null value where we need
      // to use our variable.
      // We must set it everytime because "Method1" can be called with another request while in
      // another thread the "Method2" which generate the response
      s_EnableResponseOverridePipeline = p_IsSearchRequest;
    }
  }
}
