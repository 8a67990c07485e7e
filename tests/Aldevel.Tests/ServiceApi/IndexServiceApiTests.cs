using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Swagger.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Service.Api.IndexService.Processors;
using Aldevel.Service.Api.IndexServiceBase.Routes;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Aldevel.Tests.ServiceApi
{
    /// <summary>
    /// The index service API as its two initialize processors register it, on an in-memory server.
    /// </summary>
    public class IndexServiceApiTests
    {
        private readonly HttpClient m_Client;

        private class Configurations : IHttpConfigurationFactory
        {
            public readonly HttpConfiguration Configuration = new HttpConfiguration();

            public IHttpConfiguration CreateHttpConfigurationWrapper(HttpConfiguration p_Configuration) => new HttpConfigurationWrapper(p_Configuration);

            public IHttpConfiguration CreateGlobalHttpConfigurationWrapper() => new HttpConfigurationWrapper(Configuration);
        }

        public IndexServiceApiTests()
        {
            ServiceApiFrameworkTests.LoadHostWithUsers();
            var configurations = new Configurations();
            new InitializeIndexServiceApiRoutes(new AssemblyFactory(), configurations, new IndexServiceRoutesRegisterer()).Process(null);
            new InitializeIndexServiceSwagger(new AssemblyFactory(), configurations, new SwaggerRegisterer()).Process(null);
            m_Client = new HttpClient(ServiceApiFrameworkTests.Server(configurations.Configuration, typeof(InitializeIndexServiceApiRoutes).Assembly));
        }

        private HttpResponseMessage Get(string p_Path)
        {
            return m_Client.GetAsync("http://localhost/aldevel/api/index/" + p_Path).Result;
        }

        [Fact]
        public void Version_AnswersWithoutCredentials_FieldsRefuseThem()
        {
            var version = Get("version");
            var fields = Get("v1/fields/template?Page=1&PerPage=10");

            Assert.Equal(1, (int) JObject.Parse(version.Content.ReadAsStringAsync().Result)["Latest"]);
            Assert.Equal(HttpStatusCode.Unauthorized, fields.StatusCode);
        }

        [Fact]
        public void SwaggerDocument_ListsTheV1Routes_WithoutTheInternalOnes()
        {
            var paths = ((JObject) JObject.Parse(Get("v1/docs").Content.ReadAsStringAsync().Result)["paths"]).Properties().Select(p => p.Name).ToList();

            Assert.Contains("/aldevel/api/index/v1/fields/template", paths);
            Assert.Contains("/aldevel/api/index/v1/security/cache/refresh", paths);
            Assert.DoesNotContain(paths, path => path.Contains("/internal/") || path.Contains("/version"));
        }
    }
}
