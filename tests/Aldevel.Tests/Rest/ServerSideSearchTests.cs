/*
 * Runs a server-side query through ClientSessionWrapper, which calls the site's REST endpoint over
 * HTTP. An HttpListener stands in for the site and hands its single request to ProxyHttpHandler.
 * The handler queries a local CloudPlatform server holding one document visible to sitecore\anna,
 * and the test checks that the answer came back as QueryResults.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Http;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.Search.Api.Proxy;
using Aldevel.SearchServiceProvider.Rest;
using CloudPlatform;
using Xunit;

namespace Aldevel.Tests.Rest
{
    public class ServerSideSearchTests
    {
        [Fact]
        public void ExecuteQuery_ThroughTheRestEndpoint_ConvertsTheAnswerIntoQueryResults()
        {
            var cloud = new Server("127.0.0.1", ProxyHttpHandlerTests.FreePort());
            cloud.Store.AddOrganization("org", "org");
            cloud.Start();
            ProxyHttpHandlerTests.AddDocument(cloud, "annas", @"sitecore\anna");
            string site = "http://127.0.0.1:" + ProxyHttpHandlerTests.FreePort() + "/";
            // The index configuration's serverUrl is the listener's address, which is where the
            // wrapper's call arrives.
            ProxyHttpHandlerTests.LoadHost(cloud.BaseUri, "<defaultIndexConfiguration type=\"Aldevel.Framework.Configuration.AldevelIndexConfiguration, Aldevel.Framework\"><serverUrl>" + site + "</serverUrl></defaultIndexConfiguration>");
            // The site: its REST endpoint hands the call to the proxy handler.
            var listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            // Serves exactly one call: it passes the body, content type and query on with empty
            // path info, then copies the handler's status and body back.
            Task.Run(() =>
            {
                var call = listener.GetContext();
                var context = ProxyHttpHandlerTests.Send(new ProxyHttpHandler { OrganizationId = "org" }, "", new StreamReader(call.Request.InputStream).ReadToEnd(), call.Request.ContentType, call.Request.Url.Query);
                call.Response.StatusCode = context.Response.StatusCode;
                ((MemoryStream) context.Response.OutputStream).WriteTo(call.Response.OutputStream);
                call.Response.Close();
            });
            // Forms authentication reads the application's virtual path, which an ASP.NET host sets.
            System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
            var wrapper = new ClientSessionWrapper(new HttpClientFactory(), new HttpContextProvider(), new RestEndpointConfiguration { RestEndpointPath = "aldevel/rest" }, new UrlUtilities(), "index", @"sitecore\anna");

            QueryResults results = wrapper.ExecuteQuery(new QueryParams { Expression = "home" });
            // Cleared right after the query so later tests see no application path.
            System.AppDomain.CurrentDomain.SetData(".appVPath", null);

            // Both servers stop before the asserts, so a failed assert leaves nothing listening.
            listener.Stop();
            cloud.Stop();
            // One result, since the only document is the one sitecore\anna may see.
            Assert.Equal(1u, results.TotalCount);
            Assert.Equal("annas home", results.Results.Single().Title);
        }
    }
}
