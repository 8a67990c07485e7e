/*
 * Runs a search against the REST endpoint on behalf of a user. ExecuteQuery builds the endpoint
 * URI from the server URL and configured path. It creates a fresh HTTP client and attaches an
 * encrypted forms-authentication cookie for the user. Then it has RequestFormatter put pipeline
 * and index into the URL and everything else into a POST body, and sets an origin header. If the
 * POST throws an HttpClientException, a retry pipeline is run with PerformHttpCall as its
 * callback, and its response is used when it reports success. The response text is then parsed
 * into QueryResults.
 */
using System;
using System.Net;
using System.Web.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class SearchQueryHelper : ISearchQueryHelper
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly RestEndpointConfiguration m_Configuration;
        private readonly IHttpClientFactory m_HttpClientFactory;
        private readonly RequestFormatter m_RequestFormatter;
        private readonly ResponseParser m_ResponseParser;
        private readonly IUrlUtilities m_UrlUtilities;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        /// <summary>
        /// Reassigned on every ExecuteQuery call. PerformHttpCall reads it instead of taking a
        /// client, so it must be assigned before any POST, including retries started by the
        /// pipeline.
        /// </summary>
        private IHttpClient m_HttpClient;

        /// <summary>
        /// Builds the default collaborators, reading the endpoint configuration once from the
        /// factory.
        /// </summary>
        public SearchQueryHelper(IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
            : this(p_RestEndpointConfigurationFactory.GetConfiguration(), new HttpClientFactory(), new RequestFormatter(), new ResponseParser(new JsonSerializer()), new UrlUtilities(), new PipelineRunnerHandler(new PipelineRunner()))
        {
        }

        /// <summary>
        /// Same as the full constructor, with the default pipeline runner handler.
        /// </summary>
        public SearchQueryHelper(RestEndpointConfiguration p_Configuration,
                                 IHttpClientFactory p_HttpClientFactory,
                                 RequestFormatter p_RequestFormatter,
                                 ResponseParser p_ResponseParser,
                                 IUrlUtilities p_UrlUtilities)
            :this(p_Configuration, p_HttpClientFactory, p_RequestFormatter, p_ResponseParser, p_UrlUtilities, new PipelineRunnerHandler(new PipelineRunner()))
        { 
        }

        /// <summary>
        /// Every dependency is required. The pipeline handler can be replaced here, for example to
        /// control retry behaviour.
        /// </summary>
        internal SearchQueryHelper(RestEndpointConfiguration p_Configuration,
                                 IHttpClientFactory p_HttpClientFactory,
                                 RequestFormatter p_RequestFormatter,
                                 ResponseParser p_ResponseParser,
                                 IUrlUtilities p_UrlUtilities,
                                 IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);
            Precondition.NotNull(p_RequestFormatter, () => p_RequestFormatter);
            Precondition.NotNull(p_ResponseParser, () => p_ResponseParser);
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_HttpClientFactory = p_HttpClientFactory;
            m_Configuration = p_Configuration;
            m_RequestFormatter = p_RequestFormatter;
            m_ResponseParser = p_ResponseParser;
            m_UrlUtilities = p_UrlUtilities;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        public QueryResults ExecuteQuery(QueryParams p_QueryParams, string p_Username)
        {
            s_Logger.TraceEntering("ExecuteQuery");

            Precondition.NotNull(p_QueryParams, () => p_QueryParams);
            // The username must be non-empty because it becomes the name in the authentication
            // ticket.
            Precondition.NotEmpty(p_Username, () => p_Username);

            Uri restEndpointUri = GetRestEndpointUri();

            // A new client is created per query, so cookies and headers from earlier queries are
            // not carried over.
            m_HttpClient = m_HttpClientFactory.CreateHttpClient();

            // The cookie's domain is the endpoint host, so the client sends it with the request to
            // that host.
            Cookie authenticationCookie = GenerateAuthenticationCookie(restEndpointUri.Host, p_Username);
            m_HttpClient.Cookies.Add(authenticationCookie);

            // Pipeline and index go into the URL query string; all other parameters go into the
            // POST body built below.
            var uriBuilder = new AldevelUriBuilder(restEndpointUri.ToString());
            m_RequestFormatter.AppendRequestParameters(uriBuilder, p_QueryParams);

            string formattedRequest = m_RequestFormatter.FormatRequest(p_QueryParams);

            // Origins are joined with ";" into one header value.
            m_HttpClient.Headers["Aldevel-Origin"] = string.Join(";", p_QueryParams.Origins);
            string response;
            try
            {
                response = PerformHttpCall("POST", uriBuilder.Uri, formattedRequest);
            }
            catch (HttpClientException exception)
            {
                // The pipeline gets the status code, message, method, URI and body, plus
                // PerformHttpCall, so it can resend the same request itself.
                var args = new HttpRetryExceptionPipelineArgs("httpRetry.SearchExceptionsHandler",
                        exception.GetHttpStatusCode(),
                        exception.Message,
                        "POST",
                        uriBuilder.Uri,
                        formattedRequest,
                        PerformHttpCall,
                        null);

                m_PipelineRunnerHandler.RunPipeline(args);

                // A bare throw rethrows the original HttpClientException with its stack trace when
                // the pipeline could not recover.
                if (!args.IsSuccessful)
                {
                    throw;
                }
                // The body returned by the pipeline's successful attempt stands in for the failed
                // response.
                response = args.ResponseContent;
            }
            QueryResults queryResults = m_ResponseParser.ParseQueryResults(response);

            s_Logger.TraceExiting("ExecuteQuery");

            return queryResults;
        }

        /// <summary>
        /// The signature matches the callback the retry pipeline expects. The method and
        /// stream-content arguments are ignored, and the body is sent with the current
        /// m_HttpClient.
        /// </summary>
        private string PerformHttpCall(string p_Method, string p_RequestUri, string p_RequestBody, byte[] p_RequestStreamContent = null)
        {
            //p_Method always POST because search queries is always POST
            return m_HttpClient.Post(p_RequestUri, p_RequestBody);
        }

        /// <summary>
        /// The result is server URL, then the configured REST path, then "search".
        /// </summary>
        private Uri GetRestEndpointUri()
        {
            var uriBuilder = new AldevelUriBuilder(m_UrlUtilities.GetServerUrl());
            uriBuilder.AppendToPath(m_Configuration.RestEndpointPath);
            uriBuilder.AppendToPath("search");
            return new Uri(uriBuilder.Uri);
        }

        /// <summary>
        /// The ticket is non-persistent and valid for one minute. It is encrypted with the
        /// application's forms-authentication settings and sent under the configured forms cookie
        /// name.
        /// </summary>
        private Cookie GenerateAuthenticationCookie(string p_Host, string p_Username)
        {
            var authenticationTicket = new FormsAuthenticationTicket(p_Username, false, 1);
            return new Cookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(authenticationTicket)) { Domain = p_Host };
        }
    }
}
