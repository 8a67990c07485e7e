/*
 * Reverse-proxies ASP.NET requests to a search REST service or an analytics endpoint. It also
 * answers token and disabled-suggestion requests itself. ProcessRequest first runs a one-time,
 * lock-guarded initialization that loads settings, builds the search-token URI, the query counter
 * and the query-limit windows. It then dispatches through ReverseProxyRequest. A proxied request
 * passes through limit checks and counting, then gets a target URI, an outgoing web request with
 * copied method, headers, cookies and body, and a bearer token when none was forwarded. The
 * upstream status, headers, cookies and body are then relayed back. Known failures are turned into
 * JSON error responses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;
using System.Security.Principal;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Http;
using Aldevel.Framework.Utils;
using Aldevel.Search.Api.Proxy.Logger;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.UsageAnalyticsClient;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Search.Api.Proxy.QueryLimit;

namespace Aldevel.Search.Api.Proxy
{
    // Proxy HTTP handler that allows redirection
    // of incoming requests to a given domain (specified by RedirectionUrl).
    public class ProxyHttpHandler : IHttpHandler
    {
        #region Fields

        private const string REQUEST_EXCEPTION_LOG_MESSAGE = "Exception while processing request";
        /// <summary>
        /// Body returned with status 200 when query suggestions are disabled, so clients always
        /// receive a well-formed, empty completion list.
        /// </summary>
        internal const string EMPTY_QUERY_SUGGEST_RESPONSE = "{ \"completions\" : [] }";
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Guards the one-time initialization in EnsureInitialized; the handler is reusable, so
        /// concurrent requests can race to initialize it.
        /// </summary>
        private readonly Object m_Lock = new Object();
        private readonly IProxyAppSettings m_Settings;
        private readonly ITokenStoreFactory m_TokenStoreFactory;
        private readonly IHttpWebRequestFactory m_RequestFactory;
        private readonly IUsageAnalyticsLoggerFactory m_UsageAnalyticsLoggerFactory;
        private readonly ICloudPlatformConfigurationLoader m_CloudPlatformConfigurationLoader;
        private readonly IQueryCountLoggerFactory m_QueryCountLoggerFactory;
        /// <summary>
        /// Set only after OnInitialize completes, so an initialization that throws leaves it false
        /// and the next request retries.
        /// </summary>
        private bool m_IsInitialized;
        /// <summary>
        /// Base address handed to the token store, computed once in OnInitialize from SearchApiUri.
        /// </summary>
        private Uri m_SearchTokenApiUri;
        private ICounter m_Counter;
        /// <summary>
        /// Limit windows for plain query requests; IncrementAndValidate throws QueryLimitException
        /// when the window is exceeded, which ProcessRequest turns into HTTP 429.
        /// </summary>
        private QueryLimitWindows m_QueryLimitWindows;
        /// <summary>
        /// Separate limit windows for query-suggestion requests, so suggestions and queries consume
        /// distinct quotas.
        /// </summary>
        private QueryLimitWindows m_QuerySuggestionsLimitWindows;
        
        #endregion

        #region Properties
        
        public string ApiKey { get; set; }

        public string GuestUser { get; set; }

        public string GuestUserSecurityProvider { get; set; }

        public string GuestUserType { get; set; }

        public string IndexName { get; set; }

        [Obsolete("Use \"QueryQuotaPerOrgLimit\" instead.")]
        public int QueryRateLimit { get; set; }
        
        public int QueryQuotaPerOrgLimit { get; set; }
        
        public int QuerySuggestQuotaPerOrgLimit { get; set; } 

        [Obsolete("This attribute has been deprecated and will be removed in a future release.")]
        public bool IsQueryRateLimited { get; set; }

        public bool IsQueryQuotaPerOrgLimited { get; set; }

        public bool IsQuerySuggestQuotaPerOrgLimited { get; set; }

        public bool IsQuerySuggestEnabled { get; set; }

        /// <summary>
        /// Set to true by the constructor, so the hosting pipeline may reuse one instance across
        /// requests; all initialized fields are then shared.
        /// </summary>
        public bool IsReusable { get; set; }

        public string OrganizationId { get; set; }

        public TimeSpan MaximumQueryRateLimitLatency { get; set; }

        public TimeSpan RequestTimeout { get; set; }

        public Uri SearchApiUri { get; set; }

        public Uri CloudSearchApiUri { get; set; }

        public Uri AnalyticsUri { get; set; }

        public TimeSpan SearchTokenExpiration { get; set; }

        public string SecurityProvider { get; set; }

        [Obsolete("This attribute has been deprecated and will be removed in a future release.")]
        public bool UseSiteAuthentication { get; set; }

        #endregion

        #region .Ctor

        /// <summary>
        /// Wires the default implementations of every dependency; the internal constructor lets
        /// each one be substituted.
        /// </summary>
        public ProxyHttpHandler()
            : this(new ProxyAppSitecoreSettings(), new TokenStoreFactory(), new HttpWebRequestFactory(), new UsageAnalyticsLoggerFactory(), new CloudPlatformConfigurationLoader(), QueryCountLoggerFactory.Current)
        { }

        /// <summary>
        /// Every dependency is rejected when null before any field is assigned.
        /// </summary>
        internal ProxyHttpHandler(IProxyAppSettings p_ProxyAppSettings, ITokenStoreFactory p_TokenStoreFactory, IHttpWebRequestFactory p_RequestFactory, IUsageAnalyticsLoggerFactory p_UsageAnalyticsLoggerFactory, ICloudPlatformConfigurationLoader p_CloudPlatformConfigurationLoader, IQueryCountLoggerFactory p_QueryCountLoggerFactory)
        {
            Precondition.NotNull(p_ProxyAppSettings, "p_ProxyAppSettings");
            Precondition.NotNull(p_TokenStoreFactory, "p_TokenStoreFactory");
            Precondition.NotNull(p_RequestFactory, "p_RequestFactory");
            Precondition.NotNull(p_UsageAnalyticsLoggerFactory, "p_UsageAnalyticsLoggerFactory");
            Precondition.NotNull(p_CloudPlatformConfigurationLoader, "p_CloudPlatformConfigurationLoader");
            Precondition.NotNull(p_QueryCountLoggerFactory, "p_QueryCountLoggerFactory");
            
            s_Logger.TraceEntering(".ctor");
            IsReusable = true;
            m_Settings = p_ProxyAppSettings;
            m_TokenStoreFactory = p_TokenStoreFactory;
            m_RequestFactory = p_RequestFactory;
            m_UsageAnalyticsLoggerFactory = p_UsageAnalyticsLoggerFactory;
            m_CloudPlatformConfigurationLoader = p_CloudPlatformConfigurationLoader;
            m_QueryCountLoggerFactory = p_QueryCountLoggerFactory;
            s_Logger.TraceExiting(".ctor");
        }

        #endregion

        #region Methods

        public void ProcessRequest(System.Web.HttpContext p_Context)
        {
            ProcessRequest(new Framework.Http.HttpContext(p_Context));
        }

        internal void ProcessRequest(IHttpContext p_Context)
        {
            s_Logger.Debug(String.Format("Processing request from: {0}", p_Context.Request.Url));
            // Runs outside the try block, so an exception during initialization is not mapped to a
            // JSON error and propagates to the host.
            EnsureInitialized();
            s_Logger.Debug("Settings initialized for ProcessRequest");

            try
            {
                OnReverseProxyRequest(p_Context);
            }
            catch (QueryLimit.QueryLimitException queryLimitException)
            {
                // 429 (Too Many Requests) tells the client its query or suggestion quota is used
                // up; this case is not written to the error log.
                p_Context.Response.StatusCode = 429;
                p_Context.Response.ContentType = "application/json";
                p_Context.Response.Write("{\"message\":\"" + queryLimitException.Message + "\"}");
            }
            catch (CouldNotRetrieveSearchTokenException e)
            {
                s_Logger.Error(REQUEST_EXCEPTION_LOG_MESSAGE, e);
                // The exception carries both the status code and the body to relay, so the client
                // sees the token service's own error.
                p_Context.Response.StatusCode = (int)e.ErrorCode;
                p_Context.Response.ContentType = "application/json";
                p_Context.Response.Write(e.ResponseData);
            }
            catch (WebException e)
            {
                // Reached when GetResponseWhenPossible rethrows, that is when the target gave no
                // HTTP response at all (for example a timeout), among other WebException sources.
                s_Logger.Error(REQUEST_EXCEPTION_LOG_MESSAGE, e);
                p_Context.Response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
                p_Context.Response.ContentType = "application/json";
                p_Context.Response.Write(String.Format("{{\"message\":\"{0}\",\"errorCode\":\"{1}\"}}", e.Message, e.Status));
            }
            catch (AldevelSearchProviderException e)
            {
                // Mapped to 503 with a fixed message; the exception details go only to the log.
                s_Logger.Error("Aldevel Search Provider is inaccessible: Exception while processing request", e);
                p_Context.Response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
                p_Context.Response.ContentType = "application/json";
                p_Context.Response.Write("{\"message\":\"Aldevel Search Provider is inaccessible.\"}");
            }
            catch (Exception e)
            {
                // Any other exception is logged and rethrown unchanged for the host to handle.
                s_Logger.Error(REQUEST_EXCEPTION_LOG_MESSAGE, e);
                throw;
            }
        }

        /// <summary>
        /// Settings must be loaded first because the URIs built below read SearchApiUri and
        /// AnalyticsUri.
        /// </summary>
        protected virtual void OnInitialize()
        {
            s_Logger.TraceEntering("OnInitialize");

            OnInitializeSettings();
            s_Logger.Debug("Settings initialized for OnInitialize");

            m_SearchTokenApiUri = new Uri(SearchApiUri, "rest/search/");
            s_Logger.Debug(String.Format("Search token API URI: {0}", m_SearchTokenApiUri));

            var cloudPlatformConfiguration = new CloudPlatformConfiguration
            {
                OrganizationId = "<ORGANIZATION_ID>"
            };
            cloudPlatformConfiguration.SetUnencryptedApiKey("<API_KEY>");

            var restEndpointConfiguration = new RestEndpointConfiguration
            {
                AnalyticsUri = AnalyticsUri.ToString()
            };
            // The counter sends its counts through a usage-analytics logger aimed at AnalyticsUri;
            // AnalyticsUri must be non-null here or ToString throws.
            m_Counter = m_QueryCountLoggerFactory.CreateOrReuse(m_UsageAnalyticsLoggerFactory.Create(cloudPlatformConfiguration, restEndpointConfiguration), m_CloudPlatformConfigurationLoader);

            m_QueryLimitWindows = QueryLimitWindows.CreateOrReuse();
            m_QuerySuggestionsLimitWindows = QueryLimitWindows.CreateOrReuseForQuerySuggestions();

            // Limits are only created when the matching flag is on; IncrementAndValidate is still
            // called per request in SetDefaultResponse regardless of the flag.
            if (IsQueryQuotaPerOrgLimited)
            {
                m_QueryLimitWindows.EnsureLimitsCreated(QueryQuotaPerOrgLimit, MaximumQueryRateLimitLatency);
            }
                
            if (IsQuerySuggestQuotaPerOrgLimited)
            {
                m_QuerySuggestionsLimitWindows.EnsureLimitsCreated(QuerySuggestQuotaPerOrgLimit, MaximumQueryRateLimitLatency);   
            }
                
            s_Logger.TraceExiting("OnInitialize");
        }

        /// <summary>
        /// Copies configuration values onto the public properties; OrganizationId and the limit
        /// flags and quotas are not among them and keep whatever was set on the handler.
        /// </summary>
        protected virtual void OnInitializeSettings()
        {
            SearchApiUri = m_Settings.SearchApiUri;
            CloudSearchApiUri = m_Settings.DefaultCloudSearchApiUri;
            AnalyticsUri = m_Settings.AnalyticsUri;
            RequestTimeout = m_Settings.RequestTimeout;
            ApiKey = m_Settings.ApiKey;
            SearchTokenExpiration = m_Settings.SearchTokenExpiration;
            SecurityProvider = m_Settings.SecurityProvider;
            GuestUser = m_Settings.GuestUser;
            GuestUserType = m_Settings.GuestUserType;
            GuestUserSecurityProvider = m_Settings.GuestSecurityProvider;
        }

        protected virtual void OnReverseProxyRequest(IHttpContext p_Context)
        {
            ReverseProxyRequest(p_Context);
        }

        /// <summary>
        /// Builds up to two identities: the authenticated user (type "User", the configured
        /// SecurityProvider) when the identity has a name, and the configured guest user when
        /// GuestUser is set. The result is empty when neither applies.
        /// </summary>
        protected virtual UserID[] GetUserIdentities(IHttpContext p_Context)
        {
            IIdentity identity = p_Context.User.Identity;
            var identities = new List<UserID>();
            if (!string.IsNullOrEmpty(identity.Name))
            {
                identities.Add(new UserID { Name = identity.Name, Type = "User", Provider = SecurityProvider });
            }
            if (!string.IsNullOrEmpty(GuestUser))
            {
                identities.Add(new UserID { Name = GuestUser, Type = GuestUserType, Provider = GuestUserSecurityProvider });
            }
            return identities.ToArray();
        }

        /// <summary>
        /// Copies the whole incoming body into the outgoing request stream; the incoming stream is
        /// consumed, so this can run only once per request.
        /// </summary>
        protected virtual void StreamRequest(IHttpWebRequest p_Request, Stream p_Stream)
        {
            p_Stream.CopyTo(p_Request.GetRequestStream());
        }

        protected virtual void StreamResponse(IHttpResponse p_Response, Stream p_Stream)
        {
            p_Stream.CopyTo(p_Response.OutputStream);
        }

        /// <summary>
        /// Used for 400 responses: the body is buffered as UTF-8 so it can be both relayed and
        /// logged. Any failure is logged and swallowed, so the client may get a partial or empty
        /// body.
        /// </summary>
        private void LogAndStreamResponse(IHttpResponse p_Response, Stream p_Stream)
        {
            try
            {
                using (var responseReader = new StreamReader(p_Stream, Encoding.UTF8))
                {
                    string fullResponse = responseReader.ReadToEnd();
                    // Written to the client before logging, so a logging problem cannot stop the
                    // body from being relayed.
                    StreamStringResponse(p_Response, fullResponse);
                    s_Logger.Error("A \"" + StringUtilities.RemoveNewLines(p_Response.StatusDescription) + "\" error was detected when getting the response from Aldevel. Response Content:\n" + StringUtilities.RemoveNewLines(fullResponse));
                }
            }
            catch (Exception e)
            {
                s_Logger.Error("Could not parse the error when getting the response from Aldevel. The error will be ignored.", e);
            }
        }

        /// <summary>
        /// Wraps the string in a UTF-8 memory stream so it goes through the same overridable
        /// StreamResponse path as streamed bodies.
        /// </summary>
        private void StreamStringResponse(IHttpResponse p_Response, string p_StringResponse)
        {
            using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(p_StringResponse)))
            {
                StreamResponse(p_Response, stream);
            }
        }

        /// <summary>
        /// Runs after the incoming headers were copied, so an Authorization header sent by the
        /// client is forwarded and takes precedence over a generated token.
        /// </summary>
        private void AddSearchTokenToRequestIfMissing(IHttpContext p_Context, IHttpWebRequest p_Request)
        {
            // The header-name comparison ignores case, so "authorization" also counts as present.
            if (p_Request.Headers.AllKeys.All(key => String.Compare(key, HttpRequestHeader.Authorization.ToString(), StringComparison.OrdinalIgnoreCase) != 0))
            {
                UserID[] identities = GetUserIdentities(p_Context);

                // An empty identity list is only warned about; a token is still requested for it.
                if (identities.Length == 0)
                {
                    s_Logger.Warn("No user identity available to retrieve search token.");
                }

                string searchToken = GetSearchToken(identities);

                p_Request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + searchToken);
            }
        }

        /// <summary>
        /// Decides how each incoming header reaches the outgoing web request. Headers in the table
        /// go through their handler; all others have every value copied verbatim.
        /// </summary>
        private static class IncomingRequestHeaderCopier
        {
            #region Fields

            private delegate void HeaderToCopyHandler(string p_HeaderValue, IHttpWebRequest p_To);

            /// <summary>
            /// Keys are lower-case because incoming keys are lowered before lookup. Accept,
            /// User-Agent, Content-Type and Referer are assigned through dedicated properties. The
            /// DoNothing entries are dropped: the connection and length headers belong to the new
            /// request, host must be that of the target, and X-Forwarded-For is built by
            /// SetForwardedForHeaders.
            /// </summary>
            private static readonly IDictionary<string, HeaderToCopyHandler> s_KnownHeaderCopyHandlers = new Dictionary<string, HeaderToCopyHandler>
            {
                { "accept", CopyAccept },
                { "user-agent", CopyUserAgent },

                // the following headers will be handled internally by the ProxyHttpHandler
                {"content-type", CopyContentType },
                {"referer", CopyReferer },
                {"connection", DoNothing},
                {"content-length", DoNothing},
                {"expect", DoNothing},
                // We want to override the host of the request for the Aldevel instance
                {"host", DoNothing},
                {"origin", DoNothing},
                {"proxy-connection", DoNothing},
                {"x-forwarded-for", DoNothing}
            };

            #endregion

            #region Methods

            public static void CopyHeadersFromRequestToWebRequest(IHttpRequest p_From, IHttpWebRequest p_To)
            {
                // Keys are lower-cased and stripped of newlines before lookup, so "User-Agent"
                // matches the "user-agent" entry.
                foreach (string key in p_From.Headers.AllKeys.Select(key => StringUtilities.RemoveNewLines(key.ToLowerInvariant())))
                {
                    try
                    {
                        HeaderToCopyHandler headerHandler;
                        if (s_KnownHeaderCopyHandlers.TryGetValue(key, out headerHandler))
                        {
                            // Only the single combined value is passed to a known handler, while
                            // unknown headers keep each of their values separately.
                            headerHandler(p_From.Headers[key], p_To);
                        }
                        else
                        {
                            CopyHeaderValuesToWebRequest(p_From, p_To, key);
                        }
                    }
                    catch (ArgumentException e)
                    {
                        // One header that the web request rejects is skipped and logged; the
                        // remaining headers are still copied.
                        s_Logger.Warn("Error while trying to forward HTTP header " + key, e);
                    }
                }
            }

            private static void CopyHeaderValuesToWebRequest(IHttpRequest p_From, IHttpWebRequest p_To, string p_Header)
            {
                foreach (string headerValue in p_From.Headers.GetValues(p_Header))
                {
                    p_To.Headers.Add(p_Header, headerValue);
                }
            }

            private static void CopyAccept(string p_HeaderValue, IHttpWebRequest p_To)
            {
                p_To.Accept = p_HeaderValue;
            }

            private static void CopyUserAgent(string p_HeaderValue, IHttpWebRequest p_To)
            {
                p_To.UserAgent = p_HeaderValue;
            }

            private static void CopyContentType(string p_HeaderValue, IHttpWebRequest p_To)
            {
                p_To.ContentType = p_HeaderValue;
            }

            private static void CopyReferer(string p_HeaderValue, IHttpWebRequest p_To)
            {
                p_To.Referer = p_HeaderValue;
            }

            private static void DoNothing(string p_HeaderValue, IHttpWebRequest p_To)
            {
            }

            #endregion
        }

        /// <summary>
        /// Mirrors IncomingRequestHeaderCopier for the response direction: upstream headers are
        /// copied onto the client response except those in the table.
        /// </summary>
        private static class OutgoingRequestHeaderCopier
        {
            #region Fields

            private delegate void HeaderToCopyHandler(string p_HeaderValue, IHttpResponse p_To);

            /// <summary>
            /// Content-Type goes through the response property. The server header,
            /// Strict-Transport-Security and the access-control-allow headers are not forwarded,
            /// and neither is transfer-encoding, since the body is re-streamed. Set-Cookie is
            /// skipped because CopyOutgoingResponse copies cookies itself.
            /// </summary>
            private static readonly IDictionary<string, HeaderToCopyHandler> s_KnownHeaderCopyHandlers = new Dictionary<string, HeaderToCopyHandler>
            {
                {"content-type", CopyContentType },
                
                // the following headers will be handled internally by the ProxyHttpHandler
                {"transfer-encoding", DoNothing},
                
                {"server", DoNothing},
                {"set-cookie", DoNothing},
                {"strict-transport-security", DoNothing},
                {"access-control-allow-credentials", DoNothing},
                {"access-control-allow-origin", DoNothing},
            };

            #endregion

            #region Methods

            public static void CopyHeadersFromWebResponseToResponse(IHttpWebResponse p_From, IHttpResponse p_To)
            {
                foreach (string key in p_From.Headers.AllKeys.Select(key => StringUtilities.RemoveNewLines(key.ToLowerInvariant())))
                {
                    try
                    {
                        HeaderToCopyHandler headerHandler;
                        if (s_KnownHeaderCopyHandlers.TryGetValue(key, out headerHandler))
                        {
                            headerHandler(p_From.Headers[key], p_To);
                        }
                        else
                        {
                            // Despite its name, this copies each value of an upstream response
                            // header onto the client response.
                            CopyHeaderValuesToWebRequest(p_From, p_To, key);
                        }
                    }
                    catch (ArgumentException e)
                    {
                        s_Logger.Warn("Error while trying to forward HTTP header " + key, e);
                    }
                }
            }

            private static void CopyHeaderValuesToWebRequest(IHttpWebResponse p_From, IHttpResponse p_To, string p_Header)
            {
                foreach (string headerValue in p_From.Headers.GetValues(p_Header))
                {
                    p_To.Headers.Add(p_Header, headerValue);
                }
            }

            private static void CopyContentType(string p_HeaderValue, IHttpResponse p_To)
            {
                p_To.ContentType = p_HeaderValue;
            }

            private static void DoNothing(string p_HeaderValue, IHttpResponse p_To)
            {
            }

            #endregion
        }

        /// <summary>
        /// Double-checked lock: the outer test avoids locking once initialized, and the inner test
        /// stops a second thread from initializing again after waiting on the lock.
        /// </summary>
        private void EnsureInitialized()
        {
            if (!m_IsInitialized)
            {
                lock (m_Lock)
                {
                    if (!m_IsInitialized)
                    {
                        OnInitialize();
                        m_IsInitialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Null becomes an empty string. Values containing a comma or semicolon are quoted, e.g.
        /// a,b becomes "a,b", so the value can be stored in a System.Net.Cookie.
        /// </summary>
        private string EnsureValidCookieValue(string p_CookieValue)
        {
            string cookieValue = p_CookieValue ?? string.Empty;

            if (cookieValue.Contains(",") || cookieValue.Contains(";"))
            {
                cookieValue = EnsureCookieValueIsEnclosedInDoubleQuotes(cookieValue);
            }

            return cookieValue;
        }

        private string EnsureCookieValueIsEnclosedInDoubleQuotes(string p_CookieValue)
        {
            char[] cookieEnclosingCharacters = { ' ', '\"' };

            // Existing surrounding spaces and double quotes are removed first so the value is not
            // double-quoted, e.g. ` "x;y" ` becomes "x;y".
            string cookieValue = p_CookieValue.Trim(cookieEnclosingCharacters);

            cookieValue = "\"" + cookieValue + "\"";

            return cookieValue;
        }

        /// <summary>
        /// Analytics requests go to AnalyticsUri; every other request goes under SearchApiUri.
        /// </summary>
        private Uri ComputeTargetUri(IHttpContext p_Context)
        {
            if (p_Context.Request.IsAnalyticsRequest)
            {
                return ComputeAnalyticsTargetUri(p_Context);
            }

            return ComputeSearchTargetUri(p_Context);
        }

        private Uri ComputeAnalyticsTargetUri(IHttpContext p_Context)
        {
            string pathInfo = p_Context.Request.PathInfo;
            // Replace removes every "ua" substring of the path, not only a leading one.
            string pathInfoWithoutUsageTag = pathInfo.Replace("ua", string.Empty);
            // When AnalyticsUri already ends with "/rest/ua", the stripped path is appended.
            // Otherwise "rest/" is prefixed to the unstripped path.
            if (!AnalyticsUri.ToString().EndsWith("/rest/ua"))
            {
                pathInfoWithoutUsageTag = "rest/" + pathInfo;
            }

            // Plain concatenation with no separator added, so the slash between AnalyticsUri and
            // the path must come from one of them; the incoming query string is kept as is.
            var analyticsTarget = new Uri(string.Format("{0}{1}{2}", AnalyticsUri, pathInfoWithoutUsageTag, p_Context.Request.Url.Query));

            s_Logger.Debug(String.Format("Analytics request to {0}", analyticsTarget));

            return analyticsTarget;
        }

        private Uri ComputeSearchTargetUri(IHttpContext p_Context)
        {
            string pathInfo = p_Context.Request.PathInfo;
            // Paths outside "search" are placed under it, e.g. "v2/values" becomes
            // "search/v2/values" while "search/v2" is left alone.
            if (!pathInfo.StartsWith("search"))
            {
                pathInfo = "search/" + pathInfo;
            }

            var searchTarget = new Uri(string.Format("{0}rest/{1}{2}", SearchApiUri, pathInfo, p_Context.Request.Url.Query));

            s_Logger.Debug(String.Format("Search request to {0}", searchTarget));

            return searchTarget;
        }

        private void CopyIncomingRequest(IHttpRequest p_From, IHttpWebRequest p_To)
        {
            p_To.Method = p_From.HttpMethod;
            // Set here and again by the content-type entry of IncomingRequestHeaderCopier when the
            // header is present.
            p_To.ContentType = p_From.ContentType;
            SetForwardedForHeaders(p_From, p_To);

            IncomingRequestHeaderCopier.CopyHeadersFromRequestToWebRequest(p_From, p_To);

            // A fresh container per request; incoming cookies enter it only when the setting
            // allows, and upstream cookies can then be read back from the response.
            p_To.CookieContainer = new CookieContainer();

            if (m_Settings.CopyCookiesForOutgoingRequests)
            {
                CopyCookiesForRequest(p_From, p_To);
            }

            // Only POST bodies are forwarded; bodies of other methods are not copied.
            if (p_From.HttpMethod == "POST")
            {
                StreamRequest(p_To, p_From.InputStream);
            }
        }

        private void SetForwardedForHeaders(IHttpRequest p_From, IHttpWebRequest p_To)
        {
            if (!string.IsNullOrEmpty(p_From.Headers["X-Forwarded-For"]))
            {
                p_To.Headers.Add("X-Forwarded-For", p_From.Headers["X-Forwarded-For"]);
            }
            else
            {
                p_To.Headers["X-Forwarded-Proto"] = p_From.Url.Scheme;
                p_To.Headers["X-Forwarded-Port"] = p_From.Url.Port.ToString();
            }

            p_To.Headers.Add("X-Forwarded-For", p_From.UserHostAddress);
        }

        private void CopyCookiesForRequest(IHttpRequest p_From, IHttpWebRequest p_To)
        {
            foreach (string cookieKey in p_From.Cookies.Keys)
            {
                HttpCookie cookie = p_From.Cookies[cookieKey];
                try
                {
                    // Each cookie is re-issued for the target host with path "/", since the
                    // incoming cookie's original domain does not apply to the target.
                    var newCookie = new Cookie(cookie.Name, EnsureValidCookieValue(cookie.Value), "/", p_To.RequestUri.Host);
                    p_To.CookieContainer.Add(newCookie);
                }
                catch (CookieException e)
                {
                    // A cookie that System.Net.Cookie rejects even after quoting is skipped; the
                    // rest are still forwarded.
                    s_Logger.Warn("The cookie \"" + StringUtilities.RemoveNewLines(cookieKey) + "\" is invalid. It will not be forwarded to the Search API.", e);
                }
            }
        }

        /// <summary>
        /// Status, then headers, then cookies are set before the body is written, because headers
        /// and cookies must be set before output is sent.
        /// </summary>
        private void CopyOutgoingResponse(IHttpWebResponse p_From, IHttpResponse p_To)
        {
            p_To.StatusCode = (int)p_From.StatusCode;
            p_To.StatusDescription = p_From.StatusDescription;

            OutgoingRequestHeaderCopier.CopyHeadersFromWebResponseToResponse(p_From, p_To);

            foreach (Cookie cookie in p_From.Cookies)
            {
                // Only name, value, expiry and the Secure flag are carried over to the client
                // cookie.
                var httpCookie = new HttpCookie(cookie.Name, cookie.Value);
                httpCookie.Expires = cookie.Expires;
                httpCookie.Secure = cookie.Secure;
                p_To.Cookies.Add(httpCookie);
            }

            // 400 responses are buffered and logged; every other status is streamed straight
            // through.
            if (p_From.StatusCode == HttpStatusCode.BadRequest)
            {
                LogAndStreamResponse(p_To, p_From.GetResponseStream());
            }
            else
            {
                StreamResponse(p_To, p_From.GetResponseStream());
            }
        }

        private void SetEmptyQuerySuggestResponse(IHttpResponse p_Response)
        {
            p_Response.StatusCode = (int)HttpStatusCode.OK;
            p_Response.Write(EMPTY_QUERY_SUGGEST_RESPONSE);
        }
        
        /// <summary>
        /// Order matters: the limit check runs first, so a request over quota throws before it is
        /// counted or sent upstream. Counting covers every non-analytics request that reaches here,
        /// suggestions included.
        /// </summary>
        private void SetDefaultResponse(IHttpContext p_Context)
        {
            // Token requests are answered before this method is called, so here a request is a
            // query, a suggestion or an analytics call; analytics calls hit no limit.
            if (IsQueryRequest(p_Context))
            {
                m_QueryLimitWindows.IncrementAndValidate();
            }
            else if (p_Context.Request.IsQuerySuggestRequest)
            {
                m_QuerySuggestionsLimitWindows.IncrementAndValidate();
            }
            
            IncrementQueryCount(p_Context);

            Uri targetUri = ComputeTargetUri(p_Context);

            IHttpWebRequest request = m_RequestFactory.Create(targetUri);
            request.KeepAlive = true;
            // Redirects are passed back to the client instead of being followed by the proxy.
            request.AllowAutoRedirect = false;
            // The body stays compressed, so it can be relayed byte for byte with its original
            // content-encoding header.
            request.AutomaticDecompression = DecompressionMethods.None;
            // TimeSpan converted to whole milliseconds, e.g. 30 seconds gives 30000.
            request.Timeout = (int)RequestTimeout.TotalMilliseconds;

            // Beware : CopyIncomingRequest method will read the request body from the incoming request (the InputStream)
            CopyIncomingRequest(p_Context.Request, request);

            s_Logger.Debug(String.Format("Request to {0}", targetUri));

            AddSearchTokenToRequestIfMissing(p_Context, request);

            // The measured time covers only waiting for the upstream response, not copying it to
            // the client.
            DateTime startTime = DateTime.Now;
            IHttpWebResponse response = GetResponseWhenPossible(request);
            TimeSpan proxyRequestTime = DateTime.Now - startTime;

            try
            {
                CopyOutgoingResponse(response, p_Context.Response);
                s_Logger.Debug(String.Format("Proxied request to {0} in {1}ms", StringUtilities.RemoveNewLines(targetUri.ToString()), proxyRequestTime.TotalMilliseconds));
            }
            finally
            {
                // Closed in finally so the upstream connection is released even when relaying the
                // response fails.
                response.Close();
            }
        }

        /// <summary>
        /// Answers the request itself with a token for the caller's identities instead of proxying;
        /// no limit or count applies.
        /// </summary>
        private void SetAccessTokenResponse(IHttpContext p_Context)
        {
            UserID[] identities = GetUserIdentities(p_Context);
            string token = GetSearchToken(identities);

            p_Context.Response.StatusCode = (int)HttpStatusCode.OK;
            p_Context.Response.ContentType = "application/json";
            p_Context.Response.Write("{\"token\": \"" + token + "\"}");
        }

        /// <summary>
        /// Turns a non-success HTTP status into a normal response so its status and body can be
        /// relayed. The exception propagates only when no response exists.
        /// </summary>
        private IHttpWebResponse GetResponseWhenPossible(IHttpWebRequest p_Request)
        {
            try
            {
                return p_Request.GetResponse();
            }
            catch (WebException exc)
            {
                if (exc.Response != null)
                {
                    return new Framework.Http.HttpWebResponse((System.Net.HttpWebResponse)exc.Response);
                }

                throw;
            }
        }

        private void ReverseProxyRequest(IHttpContext p_Context)
        {
            LogRequestDebugInfos(p_Context.Request);

            // Disabled suggestions are answered with an empty list first, before any limit,
            // counter or token work.
            if (!IsQuerySuggestEnabled && p_Context.Request.IsQuerySuggestRequest)
            {
                SetEmptyQuerySuggestResponse(p_Context.Response);
            }
            else if (p_Context.Request.IsTokenRequest)
            {
                SetAccessTokenResponse(p_Context);
            }
            else
            {
                SetDefaultResponse(p_Context);   
            }
        }

        /// <summary>
        /// Builds the multi-line dump only when debug logging is on.
        /// </summary>
        private void LogRequestDebugInfos(IHttpRequest p_Request)
        {
            if (s_Logger.IsDebugEnabled)
            {
                var requestInfo = new StringBuilder();
                requestInfo.AppendLine("RequestUrl= " + StringUtilities.RemoveNewLines(p_Request.Url.ToString()));
                requestInfo.AppendLine("Method= " + p_Request.HttpMethod);
                requestInfo.AppendLine("ContentType= " + p_Request.ContentType);
                requestInfo.AppendLine("UserHostAddress= " + p_Request.UserHostAddress);
                foreach (string headerKey in p_Request.Headers.AllKeys)
                {
                    // Authorization and Cookie values are masked as "***"; newlines are stripped
                    // from logged values so each header stays on one line.
                    bool isSensitiveHeader = String.Equals(headerKey, "Authorization", StringComparison.OrdinalIgnoreCase) || String.Equals(headerKey, "Cookie", StringComparison.OrdinalIgnoreCase);
                    requestInfo.AppendLine(StringUtilities.RemoveNewLines(headerKey) + "= " + (isSensitiveHeader ? "***" : StringUtilities.RemoveNewLines(p_Request.Headers[headerKey])));
                }

                s_Logger.Debug(requestInfo.ToString());
            }
        }

        /// <summary>
        /// Analytics calls are not counted. A counting failure is logged at debug level only, so it
        /// never fails the request.
        /// </summary>
        private void IncrementQueryCount(IHttpContext p_Context)
        {
            if (!p_Context.Request.IsAnalyticsRequest)
            {
                try
                {
                    m_Counter.Increment();
                }
                catch (Exception exc)
                {
                    s_Logger.Debug("An exception occurred while logging query count.", exc);
                }
            }
        }

        /// <summary>
        /// Anything that is not a suggestion, analytics or token request counts as a query.
        /// </summary>
        private bool IsQueryRequest(IHttpContext p_Context)
        {
            return !p_Context.Request.IsQuerySuggestRequest && !p_Context.Request.IsAnalyticsRequest && !p_Context.Request.IsTokenRequest;
        }

        /// <summary>
        /// Uses the token URI built in OnInitialize together with the handler's OrganizationId,
        /// ApiKey and SearchTokenExpiration, so initialization must have run first.
        /// </summary>
        private string GetSearchToken(UserID[] p_UserIds)
        {
            return m_TokenStoreFactory.GetCloudTokenStore(m_SearchTokenApiUri, OrganizationId, ApiKey, SearchTokenExpiration).GetSearchToken(p_UserIds);
        }

        #endregion
    }
}
