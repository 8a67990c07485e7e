/*
 * Drives the service API framework through an in-memory Web API server, using test controllers
 * declared here. ThingsV1Controller is reached under v1/things and PingController under ping with
 * no version. The constructor registers this assembly's controllers as secured routes and adds the
 * Swagger document and UI to the same HttpConfiguration. Server then limits controller lookup to
 * this assembly. HostWithUsers loads a host with an admin user and a plain user before each test
 * and puts back the previous host on Dispose, which xUnit calls after every test. The tests cover
 * routing, credentials and roles, error answers, the Swagger output and route syntax validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Routes.Validators;
using Aldevel.Service.Api.Framework.Security;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Tests.Host;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Sitecore.Security.Domains;
using Xunit;

namespace Aldevel.Tests.ServiceApi.Api.v1.Controllers
{
    /// <summary>
    /// Serves as both the payload and the result of the things routes; Put checks Count.
    /// </summary>
    public class Thing
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Because the controller is versioned, these routes are served under v1/things, and the
    /// Swagger document lists them under v1.
    /// </summary>
    [AldevelRoutePrefix("things")]
    public class ThingsV1Controller : AldevelVersionedController
    {
        /// <summary>
        /// Lists the things of a page.
        /// </summary>
        [HttpGet, AldevelRoute("list")]
        public Thing[] List([FromUri(Name = "Page")] int p_Page, [FromHeader(Name = "x-Token")] string p_Token = "")
        {
            // Echoes both bound values so a test can check the query and header bindings: Page=3
            // with x-Token "token" comes back as Count 3 and Name "token".
            return new[] { new Thing { Name = p_Token, Count = p_Page } };
        }

        /// <summary>
        /// An empty route makes the PUT reachable at v1/things itself.
        /// </summary>
        [HttpPut, AldevelRoute("")]
        public Thing Put(Thing p_Thing)
        {
            // This exception is answered with 412, ErrorCode INVALID_PAYLOAD, and its message as
            // Details.
            if (p_Thing.Count < 0) throw new InvalidApiModelException("Count must not be negative.");
            // Any other exception is answered with 500, ErrorCode SERVER_ERROR and a correlation
            // id.
            if (p_Thing.Count == 0) throw new InvalidOperationException("Not shown to the caller.");
            return p_Thing;
        }

        /// <summary>
        /// The route is still registered but is left out of the Swagger paths, which list only
        /// things and things/list.
        /// </summary>
        [ExcludeFromSwagger, HttpPost, AldevelRoute("hidden")]
        public Thing Hidden()
        {
            return new Thing();
        }
    }
}

namespace Aldevel.Tests.ServiceApi.Api.Common
{
    [AldevelRoutePrefix("ping")]
    public class PingController : AldevelController
    {
        /// <summary>
        /// NotSecured lets the test call the route with no credential headers.
        /// </summary>
        [HttpGet, NotSecured, AldevelRoute("")]
        public string Ping()
        {
            return "pong";
        }
    }
}

namespace Aldevel.Tests.ServiceApi
{
    /// <summary>
    /// The service API framework as the APIs' initialize processors use it: this assembly's controllers registered
    /// as secured routes (admin role), with their Swagger document and UI, served in memory.
    /// </summary>
    public class ServiceApiFrameworkTests : IDisposable
    {
        /// <summary>
        /// Matches the prefix that both registrations below use.
        /// </summary>
        private const string BASE = "http://localhost/aldevel/api/test/";
        /// <summary>
        /// Field initializers run before the constructor body, so the host with its users is loaded
        /// before the routes are registered.
        /// </summary>
        private readonly HostWithUsers m_Host = new HostWithUsers();
        private readonly HttpClient m_Client;

        public ServiceApiFrameworkTests()
        {
            var config = new HttpConfiguration();
            var configuration = new HttpConfigurationWrapper(config);
            var assembly = new AssemblyFactory().CreateAssemblyWrapper(GetType().Assembly);
            // The admin permissions validator guards every route not marked NotSecured. A missing
            // or wrong password gets 401, and a user outside the Aldevel Configuration Admin role
            // gets 403.
            new ControllerRoutesRegistererFactory().CreateSecuredControllerRoutesRegisterer(new AldevelConfigAdminPermissionsValidator()).Register("aldevel/api/test", assembly, configuration);
            // Registered on the same configuration and prefix, which gives each version a docs
            // route (v1/docs) and the UI its docs/index page.
            new SwaggerRegisterer().Register(new SwaggerBaseInfo("aldevel/api/test", "Test API"), assembly, configuration);
            m_Client = new HttpClient(Server(config, GetType().Assembly));
        }

        /// <summary>
        /// Web API looks for the controllers in the given assembly only: under Mono, scanning every loaded assembly fails on
        /// RabbitMQ.Client, whose EventSource dependency is not served.
        /// </summary>
        internal static HttpServer Server(HttpConfiguration p_Configuration, Assembly p_ApiAssembly)
        {
            // Must be replaced before the server handles its first request, which is when
            // controllers are looked up.
            p_Configuration.Services.Replace(typeof(IAssembliesResolver), new ApiAssemblyResolver(p_ApiAssembly));
            return new HttpServer(p_Configuration);
        }

        private class ApiAssemblyResolver : IAssembliesResolver
        {
            private readonly Assembly m_Assembly;

            public ApiAssemblyResolver(Assembly p_Assembly)
            {
                m_Assembly = p_Assembly;
            }

            /// <summary>
            /// A one-element collection, so only controllers of the given assembly can be routed
            /// to.
            /// </summary>
            public ICollection<Assembly> GetAssemblies() => new[] { m_Assembly };
        }

        /// <summary>
        /// A host config whose "sitecore" domain has an Aldevel Configuration Admin ("admin", password "b") and a plain user
        /// ("joe", password "j"), checked by the stand-in's membership provider, and a core database (for encryption keys);
        /// the config (or, where there was none, a host with just its core database), domains and membership and role providers found
        /// before come back on Dispose.
        /// </summary>
        internal sealed class HostWithUsers : IDisposable
        {
            // The core database keeps its properties (the plug-in's encryption keys) in a file across restarts, as the example site's does.
            private const string CORE = "<databases><database id=\"core\" propertiesFile=\"/App_Data/core.properties.xml\" /></databases>";
            /// <summary>
            /// Captured before the constructor's Factory.Load changes SiteRoot.
            /// </summary>
            private readonly string m_PreviousRoot = Factory.SiteRoot;
            /// <summary>
            /// Created with the host and disposed last, after the previous host is loaded again.
            /// </summary>
            private readonly StandInProviders m_Providers = new StandInProviders();

            public HostWithUsers()
            {
                // The admin is in the Aldevel Configuration Admin role and joe is in no role; the
                // secured-route tests depend on this difference.
                Factory.Load(Site("<domains><domain name=\"sitecore\"><role name=\"Aldevel Configuration Admin\" /><user name=\"admin\" password=\"b\" roles=\"sitecore\\Aldevel Configuration Admin\" />"
                    + "<user name=\"joe\" password=\"j\" /></domain></domains>" + CORE));
                // Needed after each load so the domain manager picks up the domains just loaded.
                DomainManager.Reset();
            }

            public void Dispose()
            {
                // If the previous root has no Sitecore.config, such as before any host was loaded,
                // a new root with only the core database is loaded instead.
                Factory.Load(File.Exists(Path.Combine(m_PreviousRoot, "App_Config", "Sitecore.config")) ? m_PreviousRoot : Site(CORE));
                DomainManager.Reset();
                m_Providers.Dispose();
            }

            private static string Site(string p_Config)
            {
                // Every call makes a fresh root under a random name, so each load reads only the
                // config passed in.
                var root = Path.Combine(Path.GetTempPath(), "service-api-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config", "Include"));
                // Wraps the given elements in a sitecore element to form the root's only config
                // file.
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore>" + p_Config + "</sitecore>");
                return root;
            }
        }

        public void Dispose() => m_Host.Dispose();

        private HttpResponseMessage Send(HttpMethod p_Method, string p_Path, string p_User = null, string p_Password = null, string p_Json = null)
        {
            var request = new HttpRequestMessage(p_Method, BASE + p_Path);
            // Credentials are sent only when a user is given, which is how the anonymous case
            // sends none.
            if (p_User != null) {
                request.Headers.Add("x-scUsername", p_User);
                request.Headers.Add("x-scPassword", p_Password);
            }
            // Always sent, so List binds "token" to its header parameter on every call.
            request.Headers.Add("x-Token", "token");
            if (p_Json != null) {
                request.Content = new StringContent(p_Json, Encoding.UTF8, "application/json");
            }
            return m_Client.SendAsync(request).Result;
        }

        private static JToken Body(HttpResponseMessage p_Response)
        {
            return JToken.Parse(p_Response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Routes_ReachTheirControllers_VersionedOnesUnderTheirVersion()
        {
            var ping = Send(HttpMethod.Get, "ping");
            var list = Send(HttpMethod.Get, "v1/things/list?Page=3", "sitecore\\admin", "b");

            Assert.Equal("pong", (string) Body(ping));
            Assert.Equal(HttpStatusCode.OK, list.StatusCode);
            Assert.Equal(3, (int) Body(list)[0]["Count"]);
            Assert.Equal("token", (string) Body(list)[0]["Name"]);
            // The list route accepts only GET, so a POST to it finds no route and gets 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Post, "v1/things/list", "sitecore\\admin", "b").StatusCode);
        }

        [Fact]
        public void SecuredRoutes_RefuseMissingOrWrongCredentials_AndUsersWithoutTheAdminRole()
        {
            var anonymous = Send(HttpMethod.Get, "v1/things/list?Page=1");
            var wrongPassword = Send(HttpMethod.Get, "v1/things/list?Page=1", "sitecore\\admin", "x");
            var notAdmin = Send(HttpMethod.Get, "v1/things/list?Page=1", "sitecore\\joe", "j");

            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
            Assert.Equal("INVALID_CREDENTIALS", (string) Body(anonymous)["ErrorCode"]);
            // The error body's CorrelationId equals the x-AldevelCorrelation-Id response header.
            Assert.Equal(anonymous.Headers.GetValues("x-AldevelCorrelation-Id").Single(), (string) Body(anonymous)["CorrelationId"]);
            Assert.Equal(HttpStatusCode.Unauthorized, wrongPassword.StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, notAdmin.StatusCode);
            Assert.Equal("INSUFFICIENT_PERMISSIONS", (string) Body(notAdmin)["ErrorCode"]);
        }

        [Fact]
        public void ActionErrors_AnswerWithTheirCode_OthersWithAServerErrorHidingTheMessage()
        {
            var invalid = Send(HttpMethod.Put, "v1/things", "sitecore\\admin", "b", "{\"Count\":-1}");
            var failed = Send(HttpMethod.Put, "v1/things", "sitecore\\admin", "b", "{\"Count\":0}");

            Assert.Equal(HttpStatusCode.PreconditionFailed, invalid.StatusCode);
            Assert.Equal("INVALID_PAYLOAD", (string) Body(invalid)["ErrorCode"]);
            Assert.Equal("Count must not be negative.", (string) Body(invalid)["Details"]);
            Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
            Assert.Equal("SERVER_ERROR", (string) Body(failed)["ErrorCode"]);
            Assert.True(Guid.TryParse((string) Body(failed)["CorrelationId"], out _));
        }

        [Fact]
        public void SwaggerDocument_ListsTheVersionsRoutes_AndTheUiPageLinksItAndTheInjectedScript()
        {
            var document = Body(Send(HttpMethod.Get, "v1/docs"));
            var list = document["paths"]["/aldevel/api/test/v1/things/list"]["get"];
            var page = Send(HttpMethod.Get, "docs/index").Content.ReadAsStringAsync().Result;
            var script = Send(HttpMethod.Get, "docs/ext/Aldevel.Service.Api.Framework.Swagger.UI.HidePasswords.js");

            Assert.Equal("Test API (version 1)", (string) document["info"]["title"]);
            // Only the two visible routes are listed, in this order; the hidden POST is absent.
            Assert.Equal(new[] { "/aldevel/api/test/v1/things", "/aldevel/api/test/v1/things/list" }, ((JObject) document["paths"]).Properties().Select(p => p.Name));
            Assert.Equal("Things", (string) list["tags"][0]);
            Assert.Equal("Lists the things of a page.", (string) list["summary"]);
            // The action's own parameters come first, and the credential headers of the secured
            // route follow.
            Assert.Equal(new[] { "Page:query", "x-Token:header", "x-scUsername:header", "x-scPassword:header" }, list["parameters"].Select(p => p["name"] + ":" + p["in"]));
            Assert.Contains("\"/aldevel/api/test/v1/docs\"", page);
            Assert.Contains("x-scPassword", script.Content.ReadAsStringAsync().Result);
            // No controller has version 9, so there is no document for it.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "v9/docs").StatusCode);
        }
    }

    public class RouteSyntaxTests
    {

        /// <summary>
        /// The full path is valid both as a route and as an attribute, and the empty string only as
        /// an attribute; a double slash, a leading slash or a braced segment fails both checks.
        /// </summary>
        [Theory]
        [InlineData("aldevel/api/index/v1/fields", true, true)]
        [InlineData("", false, true)]
        [InlineData("fields//template", false, false)]
        [InlineData("/fields", false, false)]
        [InlineData("fields/{id}", false, false)]
        public void RouteSyntax_AllowsOnlySegmentsJoinedBySingleSlashes(string p_Route, bool p_IsValidRoute, bool p_IsValidAttribute)
        {
            var validator = new RouteSyntaxValidator();

            Assert.Equal(p_IsValidRoute, validator.IsRouteValid(p_Route));
            Assert.Equal(p_IsValidAttribute, validator.IsRouteAttributeValid(p_Route));
        }
    }
}
