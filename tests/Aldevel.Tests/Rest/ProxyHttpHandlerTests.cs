/*
 * Exercises ProxyHttpHandler end to end against a local CloudPlatform server that holds
 * organization org. Each test gets its own server on a free port and a freshly loaded host
 * configuration that points the proxy at it. Send wraps a path and body into the in-memory Context
 * and runs ProcessRequest. The test then reads the status and body the handler wrote, plus the
 * tokens and analytics events the server recorded. The helpers are internal so the other REST
 * tests can reuse the server setup, the configuration writer and the fake request types.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Web;
using Aldevel.Framework.Http;
using Aldevel.Search.Api.Proxy;
using CloudPlatform;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.Rest
{
    public class ProxyHttpHandlerTests : IDisposable
    {
        private readonly Server m_Cloud;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs once per test and no two tests
        /// share a server or its tokens; Dispose stops it.
        /// </summary>
        public ProxyHttpHandlerTests()
        {
            m_Cloud = new Server("127.0.0.1", FreePort());
            m_Cloud.Store.AddOrganization("org", "org");
            m_Cloud.Start();
            LoadHost(m_Cloud.BaseUri);
        }

        public void Dispose()
        {
            m_Cloud.Stop();
        }

        [Fact]
        public void Search_IsForwardedWithATokenForTheVisitorsIdentities()
        {
            // Two documents, each visible to one identity, let the result show whose identities
            // the token carried.
            AddDocument(m_Cloud, "annas", @"sitecore\anna");
            AddDocument(m_Cloud, "bobs", @"sitecore\bob");

            // The visitor is sitecore\anna, Context's default user.
            var context = Send(new ProxyHttpHandler { OrganizationId = "org" }, "search/v2", "q=");

            Assert.Equal(200, context.Response.StatusCode);
            // Spaces are removed so the check holds however the answer's JSON is laid out.
            Assert.Contains("\"uniqueId\":\"annas\"", context.Body.Replace(" ", ""));
            Assert.DoesNotContain("bobs", context.Body);
            var token = m_Cloud.Store.Tokens.Values.Single();
            // The token carries the visitor and then the configured guest user, guest, in that
            // order.
            Assert.Equal(new[] { @"sitecore\anna", "guest" }, token.Identities.Select(identity => (string) identity["name"]));
        }

        [Fact]
        public void TokenRequest_AnswersTheTokenTheCloudMadeForTheVisitor()
        {
            var context = Send(new ProxyHttpHandler { OrganizationId = "org" }, "token");

            Assert.Equal(200, context.Response.StatusCode);
            Assert.Contains(m_Cloud.Store.Tokens.Keys.Single(), context.Body);
        }

        [Fact]
        public void QuerySuggest_WhileDisabled_AnswersNoCompletionsWithoutCallingTheCloud()
        {
            // IsQuerySuggestEnabled is left at its default, and the test expects that default to
            // answer the fixed empty response without asking the cloud for a token.
            var context = Send(new ProxyHttpHandler { OrganizationId = "org" }, "querySuggest", "q=he");

            Assert.Equal(ProxyHttpHandler.EMPTY_QUERY_SUGGEST_RESPONSE, context.Body);
            Assert.Empty(m_Cloud.Store.Tokens);
        }

        [Fact]
        public void AnalyticsEvent_IsForwardedToTheUsageAnalyticsService()
        {
            var context = Send(new ProxyHttpHandler { OrganizationId = "org" }, "ua/v15/analytics/search", "{\"queryText\":\"hello\"}", "application/json");

            Assert.Equal(200, context.Response.StatusCode);
            var analyticsEvent = m_Cloud.Store.AnalyticsEvents.Single();
            Assert.Equal("search", (string) analyticsEvent["eventType"]);
            Assert.Equal("hello", (string) analyticsEvent["queryText"]);
        }

        [Fact]
        public void QuerySuggest_OverTheQuota_Answers429()
        {
            // Allows one suggestion per organization, with quota limiting switched on.
            var handler = new ProxyHttpHandler { OrganizationId = "org", IsQuerySuggestEnabled = true, IsQuerySuggestQuotaPerOrgLimited = true, QuerySuggestQuotaPerOrgLimit = 1 };

            // One suggestion a second: of three requests in a row, the first passes and a later one is refused.
            var statuses = Enumerable.Range(0, 3).Select(index => Send(handler, "querySuggest", "q=he").Response.StatusCode).ToList();

            Assert.Equal(200, statuses[0]);
            Assert.Contains(429, statuses);
        }

        [Fact]
        public void TokenRefused_AnswersTheCloudsError()
        {
            // The cloud has no organization named unknown, and its 404 and error code are expected
            // to pass through to the response.
            var context = Send(new ProxyHttpHandler { OrganizationId = "unknown" }, "search/v2", "q=hello");

            Assert.Equal(404, context.Response.StatusCode);
            Assert.Contains("ORGANIZATION_DOES_NOT_EXIST", context.Body);
        }

        [Fact]
        public void RemoteDown_Answers503()
        {
            // Points the proxy at a free port where nothing listens; the running server goes
            // unused, and the next test's constructor loads its own configuration.
            LoadHost("http://127.0.0.1:" + FreePort() + "/");

            var context = Send(new ProxyHttpHandler { OrganizationId = "org" }, "search/v2", "q=hello");

            Assert.Equal(503, context.Response.StatusCode);
        }

        /// <summary>A document of the cloud's one source, that only the given identity may see.</summary>
        internal static void AddDocument(Server p_Cloud, string p_Id, string p_AllowedIdentity)
        {
            var organization = p_Cloud.Store.GetOrganization("org");
            // The source entry is set anew on every call before the document is stored under its
            // id.
            var source = organization.Sources["source"] = new JObject { ["id"] = "source", ["name"] = "source" };
            // The permissions nest as levels of permission sets of allowed identities, the shape
            // the search test relies on to decide which visitor sees which document.
            organization.SourceDocuments(source)[p_Id] = JObject.FromObject(new { DocumentId = p_Id, title = p_Id + " home",
                Permissions = new[] { new { PermissionSets = new[] { new { AllowedPermissions = new[] { new { Identity = p_AllowedIdentity } } } } } } });
        }

        internal static int FreePort()
        {
            // Port 0 lets the operating system choose a free port; the listener stops at once so
            // the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Host config: the proxy settings pointing at the cloud replacement, and the cloud platform configuration.</summary>
        internal static string LoadHost(string p_CloudUri, string p_Extra = "")
        {
            // Uses a fresh temporary root per call and returns it, so callers can add more config
            // files before loading again.
            var root = Path.Combine(Path.GetTempPath(), "rest-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            // p_Extra goes inside the aldevel element after the cloud platform configuration; both
            // proxy URIs point at the same server.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings>"
                + "<setting name=\"Aldevel.Proxy.SearchApiUri\" value=\"" + p_CloudUri + "\" /><setting name=\"Aldevel.Proxy.AnalyticsUri\" value=\"" + p_CloudUri + "\" />"
                + "<setting name=\"Aldevel.Proxy.ApiKey\" value=\"key\" /><setting name=\"Aldevel.Proxy.GuestUser\" value=\"guest\" /><setting name=\"Aldevel.Url.UseServerUrlFromConfiguration\" value=\"true\" />"
                + "</settings><aldevel><cloudPlatformConfiguration type=\"Aldevel.Framework.Configuration.CloudPlatformConfiguration, Aldevel.Framework\">"
                + "<organizationId>org</organizationId><cloudPlatformUri>" + p_CloudUri + "</cloudPlatformUri></cloudPlatformConfiguration>" + p_Extra + "</aldevel></sitecore>");
            Factory.Load(root);
            return root;
        }

        internal static Context Send(ProxyHttpHandler p_Handler, string p_PathInfo, string p_Body = null, string p_ContentType = "application/x-www-form-urlencoded", string p_Query = "")
        {
            // The query string is appended to the path, and a null body makes the request a GET.
            var context = new Context(p_PathInfo + p_Query, p_Body, p_ContentType);
            p_Handler.ProcessRequest(context);
            return context;
        }

        /// <summary>One request to the site's REST endpoint, as the host's HttpContext wrapper shows it.</summary>
        internal class Context : IHttpContext
        {
            /// <param name="p_PathInfo">The path below the endpoint, with the query if any.</param>
            public Context(string p_PathInfo, string p_Body, string p_ContentType, string p_User = @"sitecore\anna")
            {
                var url = new Uri("http://127.0.0.1/aldevel/rest/" + p_PathInfo);
                // PathInfo comes from AbsolutePath, which leaves out the query: "search/v2?q=x"
                // gives PathInfo "search/v2" while Url keeps the query.
                Request = new RestRequest { PathInfo = url.AbsolutePath.Substring("/aldevel/rest/".Length), Url = url, HttpMethod = p_Body == null ? "GET" : "POST", ContentType = p_ContentType, InputStream = new MemoryStream(Encoding.UTF8.GetBytes(p_Body ?? "")) };
                // The principal is named by p_User and has no roles.
                User = new GenericPrincipal(new GenericIdentity(p_User), new string[0]);
            }

            public IHttpRequest Request { get; }
            public IHttpResponse Response { get; } = new RestResponse();
            /// <summary>
            /// No server utilities are provided, so a handler that asks for them gets null.
            /// </summary>
            public IHttpServerUtility Server => null;
            public IPrincipal User { get; }
            public IDictionary Items { get; } = new Hashtable();
            /// <summary>
            /// Reads back everything written to the output stream so far, as UTF-8.
            /// </summary>
            public string Body => Encoding.UTF8.GetString(((MemoryStream) Response.OutputStream).ToArray());

            public void RewritePath(string p_FilePath, string p_PathInfo, string p_QueryString)
            {
                var request = (RestRequest) Request;
                request.FilePath = p_FilePath;
                request.PathInfo = p_PathInfo;
                request.Url = new Uri(request.Url, p_FilePath + "/" + p_PathInfo + "?" + p_QueryString);
            }
        }

        internal class RestRequest : IHttpRequest
        {
            public HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            public NameValueCollection Headers { get; } = new NameValueCollection();
            public string ContentType { get; set; }
            public string FilePath { get; set; } = "/aldevel/rest";
            public string HttpMethod { get; set; }
            public Stream InputStream { get; set; }
            // As the host's request tells them: from the path info, or the file path when there is none.
            private string[] Parts => (string.IsNullOrEmpty(PathInfo) ? FilePath : PathInfo).Split('/');
            /// <summary>
            /// Segments match whole, so "ua/v15/analytics/search" sets both IsAnalyticsRequest and
            /// IsSearchRequest.
            /// </summary>
            public bool IsAnalyticsRequest => Parts.Contains("ua");
            public bool IsQuerySuggestRequest => Parts.Contains("querySuggest");
            public bool IsSearchRequest => Parts.Contains("search");
            public bool IsTokenRequest => Parts.Contains("token");
            public string PathInfo { get; set; }
            public Uri Url { get; set; }
            public string UserAgent => "test";
            public string UserHostAddress => "127.0.0.1";
        }

        internal class RestResponse : IHttpResponse
        {
            public string ContentType { get; set; }
            public Encoding ContentEncoding { get; set; } = Encoding.UTF8;
            public HttpCookieCollection Cookies { get; } = new HttpCookieCollection();
            public NameValueCollection Headers { get; } = new NameValueCollection();
            public Stream OutputStream { get; } = new MemoryStream();
            /// <summary>
            /// Defaults to 200, so a handler that writes without setting a status reads as success.
            /// </summary>
            public int StatusCode { get; set; } = 200;
            public string StatusDescription { get; set; }

            public void Write(string p_Content)
            {
                // Writes UTF-8, the encoding Context.Body decodes.
                var bytes = Encoding.UTF8.GetBytes(p_Content);
                OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
