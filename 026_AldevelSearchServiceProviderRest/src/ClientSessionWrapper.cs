/*
 * Sends a search query as an HTTP POST to a REST endpoint derived from the server URL and returns
 * the parsed results. ExecuteQuery drives the flow. It resolves the endpoint URI with the index
 * name as a query parameter and picks a forms-authentication cookie scoped to that URI's host. It
 * then creates a client, attaches the cookie, the origin header and the user agent, posts the
 * formatted body and parses the JSON reply. The current HTTP context is fetched again through the
 * provider at each step. It decides whether the caller's own cookie and user agent are forwarded,
 * or whether a short-lived ticket is minted for the configured user.
 */
using System;
using System.Linq;
using System.Net;
using System.Web.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class ClientSessionWrapper : IClientSessionWrapper
    {
        /// <summary>
        /// Every collaborator must be non-null, and the index name and username must be non-empty.
        /// The request formatter and the response parser are built here rather than injected.
        /// </summary>
        public ClientSessionWrapper(IHttpClientFactory p_HttpClientFactory, IHttpContextProvider p_HttpContextProvider, RestEndpointConfiguration p_Configuration, IUrlUtilities p_UrlUtilities, string p_IndexName, string p_Username)
        {
            Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);
            Precondition.NotNull(p_HttpContextProvider, () => p_HttpContextProvider);
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotEmpty(p_Username, () => p_Username);

            s_Logger.TraceEntering(".ctor");

            m_HttpClientFactory = p_HttpClientFactory;
            m_HttpContextProvider = p_HttpContextProvider;
            m_Configuration = p_Configuration;
            m_UrlUtilities = p_UrlUtilities;
            m_IndexName = p_IndexName;
            m_Username = p_Username;
            m_RequestFormatter = new RequestFormatter();
            m_ResponseParser = new ResponseParser(new JsonSerializer());

            s_Logger.TraceExiting(".ctor");
        }

        public QueryResults ExecuteQuery(QueryParams p_QueryParams)
        {
            s_Logger.TraceEntering("ExecuteQuery");

            Precondition.NotNull(p_QueryParams, () => p_QueryParams);

            Uri uri = ResolveRestEndpointUri();
            var authenticationCookie = CopyAuthenticationCookie(uri.Host);

            var httpClient = m_HttpClientFactory.CreateHttpClient();
            
            if(authenticationCookie != null)
            {
                // Existing cookies are cleared so that the single authentication cookie chosen
                // above is the only one added here.
                httpClient.Cookies.Clear();
                httpClient.Cookies.Add(authenticationCookie);
            }

            // The query parameters go onto a copy of the endpoint URI that already carries
            // indexName. The POST targets uriBuilder.Uri, while the log lines print only the
            // endpoint uri.
            var uriBuilder = new AldevelUriBuilder(uri.ToString());
            m_RequestFormatter.AppendRequestParameters(uriBuilder, p_QueryParams);
            string body = m_RequestFormatter.FormatRequest(p_QueryParams);
            // Origins are joined with semicolons, so the values "search" and "page" become
            // "search;page". An empty set of origins gives an empty header value.
            httpClient.Headers["Aldevel-Origin"] = String.Join(";", p_QueryParams.Origins);
            CopyUserAgent(httpClient);

            QueryResults queryResults;
            try
            {
                s_Logger.Debug("Executing query on " + uri.ToString().RemoveNewLines() + " with the following request body: " + body);
                string json = httpClient.Post(uriBuilder.Uri, body);
                queryResults = m_ResponseParser.ParseQueryResults(json);
                s_Logger.Debug("Query executed successfully on {0}.", uri.ToString().RemoveNewLines());
            }
            catch (HttpClientException httpClientException)
            {
                // Only HTTP 429 is absorbed: an error is logged and the caller receives an empty
                // QueryResults. Any other HttpClientException is rethrown by the bare throw, which
                // keeps its stack trace. Parsing failures and other exception types are not caught
                // here.
                if (httpClientException.GetHttpStatusCode() == HTTP_STATUS_TOO_MANY_REQUESTS)
                {
                    queryResults = new QueryResults();
                    s_Logger.Error("Unable to execute query on {0} due to too many requests.", uri.ToString().RemoveNewLines());
                }
                else
                {
                    throw;
                }
            }

            s_Logger.TraceExiting("ExecuteQuery");

            return queryResults;
        }

        private Uri ResolveRestEndpointUri()
        {
            s_Logger.TraceEntering("ResolveRestEndpointUri");

            AldevelUriBuilder aldevelUriBuilder;
            var httpContext = GetHttpContext();
            s_Logger.Debug("Resolving REST endpoint URI using the following HTTP context: {0}", httpContext);

            if (httpContext != null)
            {
                var originalUrl = new Uri(m_UrlUtilities.GetServerUrl());

                string restEndpointPath = m_Configuration.RestEndpointPath;
                var urlBuilder = new UriBuilder(originalUrl.Scheme, originalUrl.Host, originalUrl.Port, restEndpointPath);

                s_Logger.Debug("Resolving REST endpoint URI using the following server URL: " + originalUrl.ToString().RemoveNewLines());

                aldevelUriBuilder = new AldevelUriBuilder(urlBuilder.Uri);

                s_Logger.Debug("Resolved REST endpoint URI: {0}", aldevelUriBuilder.Uri.RemoveNewLines());
            }
            else
            {
                string serverUrl = m_UrlUtilities.GetServerUrl();
                s_Logger.Debug("Resolving REST endpoint URI using the following server URL: {0}", serverUrl);

                aldevelUriBuilder = new AldevelUriBuilder(m_UrlUtilities.GetServerUrl());
                aldevelUriBuilder.AppendToPath(m_Configuration.RestEndpointPath);

                s_Logger.Debug("Resolved REST endpoint URI: {0}", aldevelUriBuilder.Uri.RemoveNewLines());
            }

            aldevelUriBuilder.AddQueryParameter(QUERYSTRING_INDEX_NAME, m_IndexName);

            var uri = new Uri(aldevelUriBuilder.Uri);

            s_Logger.TraceExiting("ResolveRestEndpointUri");

            return uri;
        }

        /// <summary>
        /// Prefers the forms cookie from the current request. It copies the name, value and path,
        /// but sets the domain to the endpoint host so that the cookie matches the outgoing
        /// request.
        /// </summary>
        private Cookie CopyAuthenticationCookie(string p_Host)
        {
            s_Logger.TraceEntering("CopyAuthenticationCookie");

            var httpContext = GetHttpContext();
            Cookie authenticationCookie = null;

            var originalAuthenticationCookie = httpContext?.Request.Cookies[FormsAuthentication.FormsCookieName];
            if (originalAuthenticationCookie != null)
            {
                authenticationCookie = new Cookie(originalAuthenticationCookie.Name, originalAuthenticationCookie.Value, originalAuthenticationCookie.Path, p_Host);
            }

            // When there is no context or no forms cookie, a new non-persistent ticket is
            // encrypted for the configured username. Its timeout is one minute, since
            // (int)TimeSpan.FromMinutes(1).TotalMinutes evaluates to 1.
            if (authenticationCookie == null)
            {
                var authenticationTicket = new FormsAuthenticationTicket(m_Username, false, (int)TimeSpan.FromMinutes(1).TotalMinutes);
                authenticationCookie = new Cookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(authenticationTicket)) { Domain = p_Host };
            }

            s_Logger.TraceExiting("CopyAuthenticationCookie");

            return authenticationCookie;
        }

        private void CopyUserAgent(IHttpClient p_HttpClient)
        {
            // The user agent is reset first, so it stays null unless the current request carries a
            // non-empty one.
            p_HttpClient.UserAgent = null;
            var httpContext = GetHttpContext();

            if (httpContext != null && httpContext.Request != null && !String.IsNullOrEmpty(httpContext.Request.UserAgent))
            {
                p_HttpClient.UserAgent = httpContext.Request.UserAgent;
            }
        }

        private IHttpContext GetHttpContext()
        {
            return m_HttpContextProvider.GetCurrent();
        }

        private static string GetDefaultIndexName()
        {
            var defaultAldevelIndex = AldevelIndexUtilities.GetDefaultAldevelIndex(new SitecoreContextWrapper(), new AldevelIndexFetcher());
            string defaultIndexName = defaultAldevelIndex.Name;
            s_Logger.Debug("Default index name: " + defaultIndexName);
            return defaultIndexName;
        }

        private const string QUERYSTRING_INDEX_NAME = "indexName";

        /// <summary>
        /// HTTP 429 Too Many Requests, built by casting the integer to the enum type.
        /// </summary>
        private const HttpStatusCode HTTP_STATUS_TOO_MANY_REQUESTS = (HttpStatusCode)429;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IHttpClientFactory m_HttpClientFactory;
        private readonly IHttpContextProvider m_HttpContextProvider;
        private readonly RequestFormatter m_RequestFormatter;
        private readonly RestEndpointConfiguration m_Configuration;
        private readonly ResponseParser m_ResponseParser;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly string m_IndexName;
        private readonly string m_Username;
    }
}
