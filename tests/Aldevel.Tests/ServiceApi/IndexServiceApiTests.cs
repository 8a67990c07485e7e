/*
 * Tests the index service API as its route and Swagger initialize processors register it into one
 * shared HttpConfiguration served in memory. Requests go through Get, with credential headers only
 * when a user is given. The tests cover the version route, which answers without credentials, and
 * the paged template fields, which need an admin. They also check that the Swagger document leaves
 * out the internal and version routes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Swagger.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Service.Api.IndexService.Processors;
using Aldevel.Service.Api.IndexServiceBase.Routes;
using Aldevel.Tests.Provider;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Sitecore.Security.Domains;
using Xunit;

namespace Aldevel.Tests.ServiceApi
{
    /// <summary>
    /// The index service API as its two initialize processors register it, on an in-memory server.
    /// </summary>
    public class IndexServiceApiTests : IDisposable
    {
        /// <summary>
        /// Loaded by a field initializer, so before the processors run; Dispose restores the
        /// previous host.
        /// </summary>
        private readonly ServiceApiFrameworkTests.HostWithUsers m_Host = new ServiceApiFrameworkTests.HostWithUsers();
        private readonly HttpClient m_Client;

        /// <summary>
        /// A configuration factory whose global wrapper always wraps this instance's Configuration,
        /// so processors register into a configuration the test owns and serves.
        /// ConfigServiceApiTests reuses it.
        /// </summary>
        internal class Configurations : IHttpConfigurationFactory
        {
            public readonly HttpConfiguration Configuration = new HttpConfiguration();

            /// <summary>
            /// Wraps whatever configuration it is given, unlike the global one below.
            /// </summary>
            public IHttpConfiguration CreateHttpConfigurationWrapper(HttpConfiguration p_Configuration) => new HttpConfigurationWrapper(p_Configuration);

            public IHttpConfiguration CreateGlobalHttpConfigurationWrapper() => new HttpConfigurationWrapper(Configuration);
        }

        public IndexServiceApiTests()
        {
            var configurations = new Configurations();
            // Both processors get the same factory, so the routes and their Swagger document end
            // up in one configuration.
            new InitializeIndexServiceApiRoutes(new AssemblyFactory(), configurations, new IndexServiceRoutesRegisterer()).Process(null);
            new InitializeIndexServiceSwagger(new AssemblyFactory(), configurations, new SwaggerRegisterer()).Process(null);
            m_Client = new HttpClient(ServiceApiFrameworkTests.Server(configurations.Configuration, typeof(InitializeIndexServiceApiRoutes).Assembly));
        }

        public void Dispose() => m_Host.Dispose();

        /// <summary>
        /// With a null user no credential headers are sent, which the anonymous checks rely on.
        /// </summary>
        private HttpResponseMessage Get(string p_Path, string p_User = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/aldevel/api/index/" + p_Path);
            if (p_User != null) {
                request.Headers.Add("x-scUsername", p_User);
                request.Headers.Add("x-scPassword", "b");
            }
            return m_Client.SendAsync(request).Result;
        }

        [Fact]
        public void Version_AnswersWithoutCredentials_FieldsRefuseThem()
        {
            var version = Get("version");
            var fields = Get("v1/fields/template?Page=1&PerPage=10");

            Assert.Equal(1, (int) JObject.Parse(version.Content.ReadAsStringAsync().Result)["Latest"]);
            // Without credentials the secured fields route answers 401 rather than any data.
            Assert.Equal(HttpStatusCode.Unauthorized, fields.StatusCode);
        }

        [Fact]
        public void TemplateFields_ListTheIndexesFields_APageAtATime()
        {
            using (new ProviderHost())
            {
                // The host's admin, given the role the service asks for.
                File.WriteAllText(Path.Combine(Factory.SiteRoot, "App_Config", "Include", "Test", "Admin.config"), "<configuration><sitecore><domains><domain name=\"sitecore\">"
                    + "<role name=\"Aldevel Configuration Admin\" /><user name=\"admin\" roles=\"sitecore\\Aldevel Configuration Admin\" /></domain></domains></sitecore></configuration>");
                // Reloading after writing the include makes the host read the new role and user;
                // the reset drops domains cached from the previous load.
                Factory.Load(Factory.SiteRoot);
                DomainManager.Reset();

                // Page 0 with a large page size fetches the whole list, which the paged request is
                // compared with.
                var all = JObject.Parse(Get("v1/fields/template?Page=0&PerPage=1000", "sitecore\\admin").Content.ReadAsStringAsync().Result);
                // Pages count from zero: Page=1 with PerPage=2 is entries 2 and 3, hence
                // Skip(2).Take(2). TotalPages rounds up, so with 5 fields (5 + 1) / 2 gives 3.
                var page = JObject.Parse(Get("v1/fields/template?Page=1&PerPage=2", "sitecore\\admin").Content.ReadAsStringAsync().Result);
                // A negative page is rejected with 412.
                var badPage = Get("v1/fields/template?Page=-1&PerPage=2", "sitecore\\admin");

                var names = all["Items"].Select(field => (string) field["Name"]).ToList();
                Assert.Contains("Title", names);
                Assert.Equal(names.Count, (int) page["TotalEntries"]);
                Assert.Equal((names.Count + 1) / 2, (int) page["TotalPages"]);
                Assert.Equal(names.Skip(2).Take(2), page["Items"].Select(field => (string) field["Name"]));
                Assert.Equal(HttpStatusCode.PreconditionFailed, badPage.StatusCode);
            }
        }

        [Fact]
        public void SwaggerDocument_ListsTheV1Routes_WithoutTheInternalOnes()
        {
            // Fetched without credentials; the document's path names are all that is checked.
            var paths = ((JObject) JObject.Parse(Get("v1/docs").Content.ReadAsStringAsync().Result)["paths"]).Properties().Select(p => p.Name).ToList();

            Assert.Contains("/aldevel/api/index/v1/fields/template", paths);
            Assert.Contains("/aldevel/api/index/v1/security/cache/refresh", paths);
            Assert.DoesNotContain(paths, path => path.Contains("/internal/") || path.Contains("/version"));
        }
    }
}
