/*
 * Sends HTTP requests through HttpWebRequest and returns the response body as a stream or string,
 * or only the headers for HEAD. Each public call logs a call id, builds a request from the shared
 * client state (proxy, credentials, cookies, headers, content type, user agent), then runs it
 * through ExecuteRequest. ExecuteRequest follows at most one redirect itself and turns a
 * WebException into an HttpClientException carrying any error body. PostAsync instead starts the
 * request with BeginGetResponse and reports the outcome to the caller's callback through a
 * RequestState. Header and response logging happens at debug level, with Authorization values
 * partly masked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Provides a set of method to send HTTP requests and receive HTTP responses.
    /// </summary>
    public class HttpClient : IHttpClient
    {
        #region Fields

        /// <summary>
        /// A null proxy: assigning this to Proxy makes each request bypass
        /// WebRequest.DefaultWebProxy, which the constructor uses by default.
        /// </summary>
        public const IWebProxy NO_PROXY = null;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Ten minutes, or 600000 ms, applied to every synchronous request's Timeout.
        /// </summary>
        private static readonly int s_RestRequestTimeout = (int) TimeSpan.FromMinutes(10).TotalMilliseconds;
        /// <summary>
        /// Status codes that, together with a Location header, make ExecuteRequest issue one more
        /// request to the new location.
        /// </summary>
        private static readonly HashSet<HttpStatusCode> s_RedirectStatusCodes = new HashSet<HttpStatusCode>
        {
            HttpStatusCode.MultipleChoices,
            HttpStatusCode.MovedPermanently,
            HttpStatusCode.Found,
            HttpStatusCode.SeeOther,
            HttpStatusCode.NotModified,
            HttpStatusCode.UseProxy,
            HttpStatusCode.Unused,
            HttpStatusCode.TemporaryRedirect
        };
        /// <summary>
        /// Supplies PreserveMethodOnRedirect, which is read again on every synchronous call.
        /// </summary>
        private readonly IAldevelSettings m_AldevelSettings;

        #endregion

        #region Constructors

        static HttpClient()
        {
            // Runs once per AppDomain before the type is first used; the OR adds TLS 1.0, 1.1 and
            // 1.2 to the process-wide protocol flags without removing any already set, so it
            // affects all ServicePointManager traffic, not only this client.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Uses settings built from a fresh SettingsWrapper; the internal overload lets tests pass
        /// their own IAldevelSettings.
        /// </summary>
        public HttpClient() : this(new AldevelSettings(new SettingsWrapper()))
        {
        }


        internal HttpClient(IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_AldevelSettings, () => () => p_AldevelSettings);

            m_AldevelSettings = p_AldevelSettings;
            Cookies = new List<Cookie>();
            Headers = new Dictionary<string, string>();
            Proxy = WebRequest.DefaultWebProxy;
            AuthenticationLevel = AuthenticationLevel.None;
            KeepAlive = true;
            PreAuthenticate = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The same list is sent with every request; a new CookieContainer is built from it each
        /// time in AddCookiesToRequest.
        /// </summary>
        public IList<Cookie> Cookies { get; private set; }

        /// <summary>
        /// Entries with an empty name are removed from this dictionary by CreateRequest the next
        /// time a request is built.
        /// </summary>
        public IDictionary<string, string> Headers { get; set; }

        public IWebProxy Proxy { get; set; }

        public string ContentType { get; set; }

        public string UserAgent { get; set; }

        public RemoteCertificateValidationCallback ServerCertificateValidationCallback { get; set; }

        /// <summary>
        /// Gets or sets the credentials used to authenticate the request.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        /// Gets a value indicating the authentication level of the request.
        /// </summary>
        public AuthenticationLevel AuthenticationLevel { get; set; }

        /// <summary>
        /// Gets a value indicating whether the authentication to the host should be pre-authenticated
        /// </summary>
        public bool PreAuthenticate { get; set; }

        /// <summary>
        /// Gets a value indicating whether the connection is a persistent connection to the HTTP host
        /// </summary>
        public bool KeepAlive { get; set; }

        #endregion

        #region Interface implementation - IHttpClient

        /// <summary>
        /// Sends a GET request to the server and returns the response with a string.
        /// </summary>
        /// <param name="p_Url">URL of the request.</param>
        public string Get(string p_Url)
        {
            Precondition.NotNull(p_Url, () => () => p_Url);

            // GetRaw checks the URL again with NotEmpty, so an empty string fails there.
            return StreamUtilities.ReadAsString(GetRaw(p_Url));
        }

        /// <summary>
        /// Sends a GET request to the server and returns the response with a stream.
        /// </summary>
        /// <param name="p_Url">URL of the request.</param>
        public Stream GetRaw(string p_Url)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling GET", p_Url);

            // PreserveMethodOnRedirect is read per call, so a change in the settings applies to
            // the next request.
            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("GET", p_RequestUrl, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }

        /// <summary>
        /// Sends a HEAD request to the server and returns the associated headers.
        /// </summary>
        /// <param name="p_Url">URL of the request.</param>
        public WebHeaderCollection Head(string p_Url)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling HEAD", p_Url);

            // Disposing the response releases the connection without reading a body; the header
            // collection returned was filled when the response arrived.
            using (HttpWebResponse response = ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("HEAD", p_RequestUrl, m_AldevelSettings.PreserveMethodOnRedirect), callId))
            {
                return response.Headers;
            }
        }

        /// <summary>
        /// Sends a POST request to a server and returns the response with a string.
        /// </summary>
        /// <param name="p_Url">URL of the POST request.</param>
        /// <param name="p_Body">Body of the POST request.</param>
        public string Post(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            return StreamUtilities.ReadAsString(PostRaw(p_Url, p_Body));
        }

        public void PostAsync(string p_Url, string p_Body, RequestCallbackDelegate p_RequestCallback)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling Async POST", p_Url);

            // The request, including its body, is built and written synchronously here, so a
            // failure while creating it reaches the caller as an exception instead of through the
            // callback. Passing false leaves AllowAutoRedirect on, so redirects are handled by
            // HttpWebRequest itself.
            ExecuteAsyncRequest(p_Url, CreateRequest("POST", p_Url, p_Body, false), p_RequestCallback, callId);
        }

        /// <summary>
        /// Sends a POST request to a server and returns the response as a stream.
        /// </summary>
        /// <param name="p_Url">URL of the POST request.</param>
        /// <param name="p_Body">Body of the POST request.</param>
        public Stream PostRaw(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);
            
            long callId = LogCall("Calling POST", p_Url);
            
            // The caller owns the returned stream; the HttpWebResponse behind it is not closed
            // here.
            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("POST", p_RequestUrl, p_Body, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }

        /// <summary>
        /// Sends a PUT request to a server and returns the response with a string.
        /// </summary>
        /// <param name="p_Url">URL of the PUT request.</param>
        /// <param name="p_Body">Body of the PUT request.</param>
        public string Put(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            return StreamUtilities.ReadAsString(PutRaw(p_Url, p_Body));
        }

        /// <summary>
        /// Sends a PUT request to a server and returns the response with a stream.
        /// </summary>
        /// <param name="p_Url">URL of the PUT request.</param>
        /// <param name="p_Body">Body of the PUT request.</param>
        public Stream PutRaw(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling PUT", p_Url);

            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("PUT", p_RequestUrl, p_Body, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }

        public Stream PutRaw(string p_Url, byte[] p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);
            // Checked because the byte overload of CreateRequest reads p_Body.Length without a
            // null test.
            Precondition.NotNull(p_Body, () => () => p_Body);

            long callId = LogCall("Calling PUT", p_Url);

            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("PUT", p_RequestUrl, p_Body, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }
        
        /// <summary>
        /// Sends a DELETE request to a server and returns the response with a string.
        /// </summary>
        /// <param name="p_Url">URL of the DELETE request.</param>
        public string Delete(string p_Url)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            return StreamUtilities.ReadAsString(DeleteRaw(p_Url));
        }

        /// <summary>
        /// Sends a DELETE request to a server and returns the response with a string.
        /// </summary>
        /// <param name="p_Url">URL of the DELETE request.</param>
        /// <param name="p_Body">Body of the DELETE request.</param>
        public string Delete(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            return StreamUtilities.ReadAsString(DeleteRaw(p_Url, p_Body));
        }

        /// <summary>
        /// Sends a DELETE request to a server and returns the response with a stream.
        /// </summary>
        /// <param name="p_Url">URL of the DELETE request.</param>
        public Stream DeleteRaw(string p_Url)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling DELETE", p_Url);

            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("DELETE", p_RequestUrl, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }

        /// <summary>
        /// Sends a DELETE request to a server and returns the response with a stream.
        /// </summary>
        /// <param name="p_Url">URL of the DELETE request.</param>
        /// <param name="p_Body">Body of the DELETE request.</param>
        public Stream DeleteRaw(string p_Url, string p_Body)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            long callId = LogCall("Calling DELETE", p_Url);

            return ExecuteRequest(p_Url, p_RequestUrl => CreateRequest("DELETE", p_RequestUrl, p_Body, m_AldevelSettings.PreserveMethodOnRedirect), callId)
                .GetResponseStream();
        }

        #endregion

        #region Private / Protected methods

        /// <summary>
        /// Builds the request through the three-argument overload first, because HttpWebRequest
        /// properties and headers must be set before GetRequestStream is called. A non-empty body
        /// is written as text with the StreamWriter default UTF-8 encoding; a null or empty body
        /// sets ContentLength to 0 instead.
        /// </summary>
        private HttpWebRequest CreateRequest(string p_Method, string p_Url, string p_Body, bool p_PreserveMethodOnRedirect)
        {
            HttpWebRequest request = CreateRequest(p_Method, p_Url, p_PreserveMethodOnRedirect);
            if (!string.IsNullOrEmpty(p_Body))
            {
                // Disposing the writer closes the request stream, which must happen before
                // GetResponse is called.
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(p_Body);
                }
            }
            else
            {
                // An explicit zero length lets POST, PUT or DELETE go out without a body.
                request.ContentLength = 0;
            }

            return request;
        }

        /// <summary>
        /// Same as the string overload but writes raw bytes; an empty array sends ContentLength 0.
        /// </summary>
        private HttpWebRequest CreateRequest(string p_Method, string p_Url, byte[] p_Body, bool p_PreserveMethodOnRedirect)
        {
            HttpWebRequest request = CreateRequest(p_Method, p_Url, p_PreserveMethodOnRedirect);
            if (p_Body.Length != 0)
            {
                using (var writer = new BinaryWriter(request.GetRequestStream()))
                {
                    writer.Write(p_Body);
                }
            }
            else
            {
                request.ContentLength = 0;
            }

            return request;
        }

        /// <summary>
        /// Copies all client state onto a new HttpWebRequest. AllowAutoRedirect is the inverse of
        /// p_PreserveMethodOnRedirect: when the method must be kept, HttpWebRequest stops at the
        /// 3xx response and ExecuteRequest repeats the same method at the Location itself.
        /// </summary>
        private HttpWebRequest CreateRequest(string p_Method, string p_Url, bool p_PreserveMethodOnRedirect)
        {
            Precondition.NotEmpty(p_Method, () => () => p_Method);
            Precondition.NotEmpty(p_Url, () => () => p_Url);

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(p_Url);

                request.Method = p_Method;
                request.Proxy = Proxy;
                request.Credentials = Credentials;
                request.AuthenticationLevel = AuthenticationLevel;
                request.Timeout = s_RestRequestTimeout;
                request.KeepAlive = KeepAlive;
                request.PreAuthenticate = PreAuthenticate;
                request.AllowAutoRedirect = !p_PreserveMethodOnRedirect;
                request.UserAgent = UserAgent;

                // Only set when provided, so otherwise the request keeps the default certificate
                // validation.
                if (ServerCertificateValidationCallback != null)
                {
                    request.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
                }

                if (Cookies.Any())
                {
                    AddCookiesToRequest(request, Cookies);
                }

                if (ContentType != null)
                {
                    request.ContentType = ContentType;
                }

                var headersToRemove = new List<string>();
                foreach (var pair in Headers)
                {
                    // Dictionary keys cannot be null, so this test only rejects empty names.
                    if (!string.IsNullOrEmpty(pair.Key))
                    {
                        if (IsAcceptHeader(pair.Key))
                        {
                            // Accept is a restricted header for HttpWebRequest and cannot be set
                            // through the Headers indexer, so it goes through the Accept property.
                            request.Accept = pair.Value;
                        }
                        else
                        {
                            request.Headers[pair.Key] = pair.Value;
                        }
                    }
                    else
                    {
                        headersToRemove.Add(pair.Key);
                        s_Logger.Warn(string.Format("An empty header name was found when creating an " +
                                                    "HTTP request. It will be removed from the headers and its value will be ignored: \"{0}\".", pair.Value));
                    }
                }

                // Removal happens after the loop because changing the dictionary while enumerating
                // it would throw InvalidOperationException.
                headersToRemove.ForEach((toRemove) => Headers.Remove(toRemove));

                return request;
            }
            catch (UriFormatException)
            {
                s_Logger.Error(string.Format("The format of the URI could not be determined: \"{0}\".", p_Url));
                // Rethrown unchanged after logging; WebRequest.Create raises UriFormatException
                // for a malformed URL.
                throw;
            }
        }

        private static bool IsAcceptHeader(string p_Header)
        {
            // Enum.GetName yields "Accept", compared with StringUtilities.EqualsIgnoreCase against
            // the header name.
            return StringUtilities.EqualsIgnoreCase(p_Header, Enum.GetName(typeof(HttpRequestHeader), HttpRequestHeader.Accept));
        }

        private HttpWebResponse ExecuteRequest(string p_Url, Func<string, HttpWebRequest> p_CreateRequest, long p_CallId)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);
            Precondition.NotNull(p_CreateRequest, () => () => p_CreateRequest);

            string responseUrl = p_Url;
            HttpWebRequest request = p_CreateRequest(responseUrl);
            HttpWebResponse response = null;
            try
            {
                LogRequestHeaders(request.Headers, p_CallId);
                
                response = (HttpWebResponse)request.GetResponse();
                LogResponse(response, p_CallId);

                // GetResponseHeader returns an empty string when there is no Location, which
                // IsValidRedirectResponse treats as no redirect.
                responseUrl = response.GetResponseHeader(HttpResponseHeader.Location.ToString());

                if (IsValidRedirectResponse(response.StatusCode, p_Url, responseUrl))
                {
                    s_Logger.Debug(string.Format("({0}) Redirecting request to {1}.", p_CallId, responseUrl));

                    // Resolves a relative Location against the original URL; an absolute Location
                    // is kept as is.
                    responseUrl = new Uri(new Uri(p_Url), responseUrl).AbsoluteUri;
                    // The first response is closed so its connection is released before the second
                    // request starts.
                    response.Close();
                    request = p_CreateRequest(responseUrl);
                    response = (HttpWebResponse)request.GetResponse();
                    LogResponse(response, p_CallId);
                }
            }
            catch (WebException exception)
            {
                // HandleResponseException always throws, so the return below is reached only on
                // success. responseUrl here is the original URL if the first call failed, or the
                // redirect target if the second one did.
                HandleResponseException(exception, responseUrl, p_CallId);
            }

            return response;
        }

        private void ExecuteAsyncRequest(string p_Url, HttpWebRequest p_Request, RequestCallbackDelegate p_RequestCallback, long p_CallId)
        {
            Precondition.NotEmpty(p_Url, () => () => p_Url);
            Precondition.NotNull(p_Request, () => () => p_Request);

            try
            {
                LogRequestHeaders(p_Request.Headers, p_CallId);
                // The state carries the call id, the request and a wrapped callback into
                // FinishWebRequest, which runs when the asynchronous operation completes.
                var requestState = new RequestState
                {
                    CallId = p_CallId,
                    Request = p_Request,
                    Callback = exception => PerformRequestCallback(p_RequestCallback, exception, p_CallId),
                };

                s_Logger.Debug(string.Format("({0}) Begin Async request to {1}.", p_CallId, p_Url));
                p_Request.BeginGetResponse(FinishWebRequest, requestState);
            }
            catch (Exception exception)
            {
                // Any failure before the request starts is reported through the same callback
                // path, with IsSuccess false.
                PerformRequestCallback(p_RequestCallback, exception, p_CallId);
            }
        }

        /// <summary>
        /// Ends the asynchronous request and closes the response at once, discarding its body; the
        /// callback only learns whether it succeeded. Any exception from EndGetResponse, including
        /// a WebException for an HTTP error status, is passed to the callback instead of being
        /// thrown.
        /// </summary>
        private void FinishWebRequest(IAsyncResult p_Result)
        {
            var state = (RequestState)p_Result.AsyncState;
            Exception exception = null;
            try
            {
                //Go to the server and get the response
                state.Request.EndGetResponse(p_Result).Close();
                s_Logger.Debug("({0}) End Async request.", state.CallId);
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (state.Callback != null)
            {
                state.Callback(exception);
            }
        }

        /// <summary>
        /// Always ends by throwing HttpClientException. When the server answered with an error
        /// status, the response headers are logged and the body is read into the exception together
        /// with its content type; otherwise only the URL and the original exception are kept.
        /// </summary>
        private void HandleResponseException(WebException p_Exception, string p_Url, long p_CallId)
        {
            s_Logger.Debug(string.Format("({0}) Error while fetching HTTP resource.", p_CallId), p_Exception);
            if (p_Exception.Response != null)
            {
                LogResponse(p_Exception.Response, p_CallId);
                // The using block closes the error response stream even though the exception is
                // thrown from inside it.
                using (Stream responseStream = p_Exception.Response.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        string responseContent = StreamUtilities.ReadAsString(responseStream);
                        throw new HttpClientException(p_Url, p_Exception.Response.ContentType, responseContent, p_Exception);
                    }
                }
            }
            throw new HttpClientException(p_Url, p_Exception);
        }

        /// <summary>
        /// A redirect is followed only for a listed status, a non-empty Location, and a Location
        /// that differs, ignoring case, from the URL that was requested. The comparison uses the
        /// raw Location, before it is resolved against the request URL.
        /// </summary>
        private bool IsValidRedirectResponse(HttpStatusCode p_StatusCode, string p_CurrentUrl, string p_ResponseUrl)
        {
            return s_RedirectStatusCodes.Contains(p_StatusCode)
                   && !string.IsNullOrEmpty(p_ResponseUrl)
                   && !StringUtilities.EqualsIgnoreCase(p_ResponseUrl, p_CurrentUrl);
        }

        /// <summary>
        /// A null exception means success; the failure is logged at debug level before the caller's
        /// callback, if any, receives the result.
        /// </summary>
        private void PerformRequestCallback(RequestCallbackDelegate p_RequestCallback, Exception p_Exception, long p_CallId)
        {
            bool isSuccess = p_Exception == null;

            if (!isSuccess)
            {
                s_Logger.Debug(string.Format("({0}) An exception occurred while performing asynchronous HTTP request.", p_CallId), p_Exception);
            }
            if (p_RequestCallback != null)
            {
                p_RequestCallback(new RequestCallbackDelegateArguments { IsSuccess = isSuccess, Exception = p_Exception });
            }
        }

        /// <summary>
        /// The value from DateTimeUtilities.GetNextTick is used as the id that prefixes every log
        /// line for this call.
        /// </summary>
        private long LogCall(string p_Method, string p_Url)
        {
            long requestCount = DateTimeUtilities.GetNextTick();
            s_Logger.Debug("(API call: {0}) {1} '{2}'", requestCount, p_Method, p_Url);
            return requestCount;
        }

        private void LogRequestHeaders(WebHeaderCollection p_Headers, long p_CallId)
        {
            s_Logger.Debug("({0}) Request Headers:", p_CallId);
            LogHeaders(p_Headers, p_CallId);
        }

        /// <summary>
        /// A response that is not an HttpWebResponse gets no status line, only its headers.
        /// </summary>
        private void LogResponse(WebResponse p_WebResponse, long p_CallId)
        {
            if (s_Logger.IsDebugEnabled)
            {
                LogResponseStatus(p_WebResponse as HttpWebResponse, p_CallId);
                s_Logger.Debug("({0}) Response Headers:", p_CallId);
                LogHeaders(p_WebResponse.Headers, p_CallId);
            }

        }

        private void LogResponseStatus(HttpWebResponse p_HttpWebReponse, long p_CallId)
        {
            if (p_HttpWebReponse != null)
            {
                s_Logger.Debug("({0}) Response Status: {1} {2}", p_CallId, (int)p_HttpWebReponse.StatusCode, p_HttpWebReponse.StatusDescription);
            }
        }

        private void LogHeaders(WebHeaderCollection p_Headers, long p_CallId)
        {
            if (s_Logger.IsDebugEnabled)
            {
                // Enumerating a WebHeaderCollection yields header names; values are fetched per
                // name through GetHeaderValue.
                foreach (string key in p_Headers)
                {
                    s_Logger.Debug("({0}) {1}= {2}", p_CallId, key, GetHeaderValue(p_Headers, key));
                }
            }
        }

        private void AddCookiesToRequest(HttpWebRequest p_Request, IList<Cookie> p_Cookies)
        {
            // A new HttpWebRequest has no container, so one is created per request and filled from
            // the shared list.
            if (p_Request.CookieContainer == null)
            {
                p_Request.CookieContainer = new CookieContainer();
            }

            foreach (Cookie cookie in p_Cookies)
            {
                p_Request.CookieContainer.Add(cookie);
            }
        }

        private string GetHeaderValue(WebHeaderCollection p_Headers, string p_HeaderKey)
        {
            string headerContent = p_Headers[p_HeaderKey];

            // Only Authorization values are masked before logging; all other headers are logged as
            // sent or received.
            if (StringUtilities.EqualsIgnoreCase(p_HeaderKey, HttpRequestHeader.Authorization.ToString()))
            {
                headerContent = ObfuscateAuthorizationHeader(headerContent);
            }

            return headerContent;
        }

        private string ObfuscateAuthorizationHeader(string p_Value)
        {
            // Replaces with "*" each hex digit or hyphen that is followed by at least four more
            // such characters, so the last four of each run stay visible. Example: "0123456789"
            // becomes "******6789".
            string obfuscatedHeaderContent = Regex.Replace(p_Value, "(?!x{1-2})[0-9a-fA-F-](?=[0-9a-fA-F-]{4})", "*");
            return obfuscatedHeaderContent;
        }
        #endregion

        #region Nested classes

        /// <summary>
        /// Passed as the AsyncState of BeginGetResponse and cast back in FinishWebRequest.
        /// </summary>
        internal class RequestState
        {
            public long CallId { get; set; }
            public WebRequest Request { get; set; }
            public Action<Exception> Callback { get; set; }
        }

        #endregion
    }
}
