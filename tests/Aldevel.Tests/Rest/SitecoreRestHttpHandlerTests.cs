/*
 * Runs the REST search endpoint's handler against an in-process cloud server and checks that it
 * rewrites click URIs to the site's host URLs. It builds a host root from the plug-in's include
 * configs, then adds a web database, a site with a target host name, and settings that point the
 * endpoint at the cloud server. It loads that root, seeds two results, sends a form-encoded search
 * through the handler and reads the returned JSON. Everything set on the factory, the app domain,
 * the HTTP context and the cloud server is reset in finally, so later tests get the previous host
 * back.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.Rest;
using Aldevel.Tests.Host;
using Aldevel.Tests.Provider;
using CloudPlatform;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.Security.Domains;
using Xunit;

namespace Aldevel.Tests.Rest
{
    public class SitecoreRestHttpHandlerTests
    {
        [Fact]
        public void Search_ThroughTheIndexsHandler_RewritesClickUrisOfTheIndexsResultsToHostUrls()
        {
            // The organization "org" has to exist before the search reaches the server, because
            // the endpoint config names it as its organizationId.
            var cloud = new Server("127.0.0.1", ProxyHttpHandlerTests.FreePort());
            cloud.Store.AddOrganization("org", "org");
            cloud.Start();
            // Kept before Factory.Load replaces it, so that finally can reload the host that was
            // loaded before this test.
            string previousRoot = Factory.SiteRoot;
            // The index checks its host account against the host's users.
            var providers = new StandInProviders();
            try
            {
                // The plug-in's include configs as shipped, the example's items in web, and the site's values (the licence the cloud
                // refuses is not kept as a critical error, which would change what later tests see).
                string root = ProxyHttpHandlerTests.LoadHost(cloud.BaseUri);
                ProviderHost.CopyPlugin(root);
                Directory.CreateDirectory(Path.Combine(root, "App_Config", "Include", "Site"));
                string baseConfig = File.ReadAllText(Path.Combine(root, "App_Config", "Sitecore.config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), baseConfig.Replace("</sitecore>", "<databases><database id=\"core\" /><database id=\"web\" dataFile=\"/App_Data/items.xml\" /></databases>"
                    + "<sites><site name=\"website\" targetHostName=\"www.example.test\" rootPath=\"/sitecore/content\" startItem=\"/home\" database=\"web\" language=\"en\" /></sites>"
                    + "<domains><domain name=\"sitecore\"><user name=\"admin\" password=\"b\" administrator=\"true\" /></domain></domains><contentSearch><configuration><indexes /></configuration></contentSearch></sitecore>"));
                // The endpoint's search API URI is the cloud server started above, and the index's
                // account is sitecore\admin with password b, the same user the domain declares.
                File.WriteAllText(Path.Combine(root, "App_Config", "Include", "Site", "Site.config"), "<configuration><sitecore><settings><setting name=\"Aldevel.Framework.CriticalExceptionsDisabled\" value=\"true\" /></settings><aldevel><cloudPlatformConfiguration><apiKey>key</apiKey></cloudPlatformConfiguration><defaultIndexConfiguration><sitecoreUsername>sitecore\\admin</sitecoreUsername><sitecorePassword>b</sitecorePassword></defaultIndexConfiguration><restEndpointConfiguration><organizationId>org</organizationId>"
                    + "<apiKey>key</apiKey><searchApiUri>" + cloud.BaseUri + "</searchApiUri></restEndpointConfiguration></aldevel></sitecore></configuration>");
                Factory.Load(root);
                // Reset after the load, so the domain manager reads the newly loaded domain and
                // its admin user.
                DomainManager.Reset();
                var index = (ProviderIndex) ContentSearchManager.GetIndex("aldevel_web_index");
                var about = Factory.GetDatabase("web").GetItem("/sitecore/content/home/about");
                // A result of the index's source that names the item, and one of another source.
                ProxyHttpHandlerTests.AddDocument(cloud, "other", @"sitecore\anna");
                var organization = cloud.Store.GetOrganization("org");
                // The source is named with the name the index builds, which is what ties it to the
                // index; the document added just above sits in a different source.
                var source = organization.Sources["web"] = new JObject { ["id"] = "web", ["name"] = index.IndexNamesBuilder.BuildSourceName() };
                organization.SourceDocuments(source)["about"] = JObject.FromObject(new { DocumentId = "about", title = "about home", clickableUri = "sitecore://about",
                    Permissions = new[] { new { PermissionSets = new[] { new { AllowedPermissions = new[] { new { Identity = @"sitecore\anna" } } } } } } });
                // Writes the item's URI under the index's translated name for defaulturi, as the
                // index would have pushed it.
                organization.SourceDocuments(source)["about"][((IFieldNameTranslator) index.FieldNameTranslator).TranslateToAldevelFormat("defaulturi")] = about.Uri.ToString();
                var handler = new SitecoreRestHttpHandler { Configuration = new RestEndpointConfigurationFactory().GetConfiguration(), IndexConfiguration = (AldevelIndexConfiguration) index.Configuration, IndexName = index.Name };
                // The host maps the endpoint's paths to the handler: the path below it is no path info yet.
                string query = "sitecoreItemUri=" + HttpUtility.UrlEncode(about.Uri.ToString()) + "&siteName=website";
                var context = new ProxyHttpHandlerTests.Context("search/v2?" + query, "q=home", "application/x-www-form-urlencoded");
                var request = (ProxyHttpHandlerTests.RestRequest) context.Request;
                // FilePath holds the full endpoint path and PathInfo stays empty, so search/v2 is
                // known only from the context's path.
                request.FilePath = "/aldevel/rest/search/v2";
                request.PathInfo = "";
                // The request the host runs the handler in (an ASP.NET application at the site's root).
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
                HttpContext.Current = new HttpContext(new HttpRequest("", request.Url.ToString(), query), new HttpResponse(TextWriter.Null));

                handler.ProcessRequest(context);

                Assert.Equal(200, context.Response.StatusCode);
                var results = JObject.Parse(context.Body)["results"];
                Assert.Equal("http://www.example.test/about", (string) results.Single(result => (string) result["uniqueId"] == "about")["clickUri"]);
                // The result from the other source is not mapped to the site and comes back as
                // "other".
                Assert.Equal("other", (string) results.Single(result => (string) result["uniqueId"] == "other")["clickUri"]);
            }
            finally
            {
                // The HTTP context is cleared before the app path it was built on.
                HttpContext.Current = null;
                AppDomain.CurrentDomain.SetData(".appVPath", null);
                providers.Dispose();
                cloud.Stop();
                // Reloads the root saved before the test, once the cloud server has stopped.
                ProviderHost.LoadPrevious(previousRoot);
            }
        }
    }
}
