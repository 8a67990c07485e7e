using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Reflection;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.Service.Api.ConfigService.Processors;
using Aldevel.Service.Api.ConfigServiceBase.Routes;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.ServiceApi
{
    /// <summary>
    /// The config service API as its initialize processor registers it, on an in-memory server. The program keeps its
    /// config files under the application's base folder (here this test's), whose App_Config folder each test sets
    /// aside and puts back.
    /// </summary>
    public class ConfigServiceApiTests : IDisposable
    {
        private static readonly string s_Site = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string s_AppConfig = Path.Combine(s_Site, "App_Config");
        private static readonly string s_Folder = Path.Combine(s_AppConfig, "Include", "Aldevel");
        private readonly string m_Aside = s_AppConfig + "-" + Path.GetRandomFileName();
        private readonly ServiceApiFrameworkTests.HostWithUsers m_Host = new ServiceApiFrameworkTests.HostWithUsers();
        private readonly HttpClient m_Client;

        public ConfigServiceApiTests()
        {
            if (Directory.Exists(s_AppConfig)) {
                Directory.Move(s_AppConfig, m_Aside);
            }
            // Include and, on the host version the stand-in reports, Modules: the two folders the plug-in's configs live in.
            Directory.CreateDirectory(s_Folder);
            Directory.CreateDirectory(Path.Combine(s_AppConfig, "Modules", "Aldevel"));
            // ASP.NET's part: the application's paths and the request's context, through which the activation maps its folders.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", s_Site);
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
            var configurations = new IndexServiceApiTests.Configurations();
            new InitializeConfigServiceApiRoutes(new AssemblyFactory(), configurations, new ConfigServiceRoutesRegisterer()).Process(null);
            m_Client = new HttpClient(ServiceApiFrameworkTests.Server(configurations.Configuration, typeof(InitializeConfigServiceApiRoutes).Assembly));
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            AppDomain.CurrentDomain.SetData(".appVPath", null);
            AppDomain.CurrentDomain.SetData(".appPath", null);
            m_Host.Dispose();
            Directory.Delete(s_AppConfig, true);
            if (Directory.Exists(m_Aside)) {
                Directory.Move(m_Aside, s_AppConfig);
            }
        }

        private HttpResponseMessage Send(HttpMethod p_Method, string p_Path, string p_Json = null)
        {
            var request = new HttpRequestMessage(p_Method, "http://localhost/aldevel/api/config/v1/" + p_Path);
            request.Headers.Add("x-scUsername", "sitecore\\admin");
            request.Headers.Add("x-scPassword", "b");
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
        public void Configure_PutWritesTheConfigFiles_GetReadsThem_TheKeyIsReadAfterARestart_AnInvalidSectionWritesNoSection()
        {
            var put = Send(HttpMethod.Put, "configure", "{\"Organization\":{\"OrganizationId\":\"org\",\"ApiKey\":\"key\",\"SearchApiKey\":\"search\"},\"Farm\":{\"Name\":\"farm\"},"
                + "\"SitecoreCredentials\":{\"Username\":\"sitecore\\\\admin\",\"Password\":\"b\"}}");
            var invalid = Send(HttpMethod.Put, "configure", "{\"Organization\":{\"OrganizationId\":\"other\",\"ApiKey\":\"k\",\"SearchApiKey\":\"s\"},\"Farm\":{}}");
            var get = Body(Send(HttpMethod.Get, "configure"));

            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            string file = new ConfigurationFilePathBuilder().BuildCloudPlatformPath();
            var written = File.ReadAllText(file);
            Assert.Contains(">org<", written);
            Assert.DoesNotContain(">key<", written);
            Assert.Equal(HttpStatusCode.PreconditionFailed, invalid.StatusCode);
            Assert.Equal("org", (string) get["Organization"]["OrganizationId"]);
            Assert.Null(get["Organization"]["ApiKey"]);
            Assert.Equal("farm", (string) get["Farm"]["Name"]);
            Assert.Equal("sitecore\\admin", (string) get["SitecoreCredentials"]["Username"]);
            // The host starts again (its databases made anew from its config): the site's configuration reads the key written,
            // with the encryption keys its core database kept.
            Factory.Load(Factory.SiteRoot);
            Assert.Equal("key", new CloudPlatformConfiguration { ApiKey = XDocument.Load(file).Descendants("apiKey").Single().Value }.ApiKey);
        }

        [Fact]
        public void Activate_RefusesWithoutAnOrganization_ForceEnablesTheExampleFiles()
        {
            var example = Path.Combine(s_Folder, "Aldevel.Test.config.example");
            File.WriteAllText(example, "<configuration />");

            var refused = Send(HttpMethod.Post, "activate");
            Assert.Equal(HttpStatusCode.PreconditionFailed, refused.StatusCode);
            Assert.Equal("MISSING_ORGANIZATION_INFORMATION", (string) Body(refused)["ErrorCode"]);
            Assert.True(File.Exists(example));

            // Force skips the checks; the configured event it reports next needs the organization's licence, which fails here,
            // after the files are enabled.
            Send(HttpMethod.Post, "activate/force");
            Assert.False(File.Exists(example));
            Assert.True(File.Exists(Path.Combine(s_Folder, "Aldevel.Test.config")));
        }
    }
}
