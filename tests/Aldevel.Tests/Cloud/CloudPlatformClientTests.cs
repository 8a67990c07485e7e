/*
 * Sets up, for each test, a local HTTP server with the organization "testorg" on a free loopback
 * port, and a cloud platform client built by the factory against it. The other tests of this
 * partial class reuse m_Server, m_Organization and m_Client. LoadHost writes a new config under
 * the temp folder and loads it, so each test can run with its own settings. Dispose stops the
 * server and reloads the site root that was active before, when that root still has a config. The
 * tests here call the client directly and check the organization's state and the error codes in
 * refused responses.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using CloudPlatform;
using Sitecore.Configuration;
using Sitecore.Data;
using Xunit;

namespace Aldevel.Tests.Cloud
{
    /// <summary>
    /// The cloud platform client, as the factory builds it, against the replacement server on a free loopback port.
    /// </summary>
    public partial class CloudPlatformClientTests : IDisposable
    {
        private readonly Server m_Server;
        private readonly Organization m_Organization;
        private readonly ICloudPlatformClient m_Client;
        /// <summary>
        /// Read when the instance is built, before LoadHost changes the root, so Dispose can go
        /// back to it.
        /// </summary>
        private readonly string m_PreviousRoot = Factory.SiteRoot;

        public CloudPlatformClientTests()
        {
            LoadHost("");
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            m_Server = new Server("127.0.0.1", port);
            m_Organization = m_Server.Store.AddOrganization("testorg", "Test");
            m_Server.Start();

            var configuration = new CloudPlatformConfiguration { OrganizationId = "testorg", CloudPlatformUri = m_Server.BaseUri, IndexingEndpointUri = m_Server.BaseUri };
            configuration.SetUnencryptedApiKey("key-1234");
            // Both URIs, the organization id and the key match the organization added above, so
            // the client's requests reach it.
            m_Client = new CloudPlatformClientFactory().GetCloudPlatformClient(configuration);
        }

        public void Dispose()
        {
            m_Server.Stop();
            // Reloads only when the earlier root has a Sitecore.config; otherwise the temporary
            // config stays loaded.
            if (File.Exists(Path.Combine(m_PreviousRoot, "App_Config", "Sitecore.config")))
                Factory.Load(m_PreviousRoot);
        }

        /// <summary>A host config with the given settings and the plug-in's REST endpoint node, which the HTTP client and handlers read.</summary>
        private static void LoadHost(string p_Settings)
        {
            // A random folder name gives every load a fresh config.
            string root = Path.Combine(Path.GetTempPath(), "cloud-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            // The settings string is inserted unchanged inside the settings node; an empty string
            // gives no settings.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings>" + p_Settings + "</settings>"
                + "<aldevel><restEndpointConfiguration type=\"Aldevel.Framework.Configuration.RestEndpointConfiguration, Aldevel.Framework\" /></aldevel></sitecore>");
            Factory.Load(root);
            if (!Database.GetDatabaseNames().Contains("core"))
                new Database("core");
        }

        [Fact]
        public void Fields_AreCreatedAndListed_AndAnExistingOneIsRefusedWithItsErrorCode()
        {
            m_Client.AddFields(new[] { new CloudFieldConfig { Name = "fcolor", Type = CloudFieldTypes.STRING, Facet = true }, new CloudFieldConfig { Name = "fsize", Type = CloudFieldTypes.LONG } });

            Assert.Equal(new[] { "fcolor", "fsize" }, m_Client.GetFields().Select(field => field.Name).ToArray());
            Assert.Equal(2, m_Client.GetFieldCount());

            // Adding fcolor a second time is refused, and the error code is read from the response
            // body.
            var exception = Assert.Throws<HttpClientException>(() => m_Client.AddFields(new[] { new CloudFieldConfig { Name = "fcolor" } }));
            Assert.Equal("FIELD_ALREADY_EXISTS", exception.GetResponseBodyObject().ErrorCode);
        }

        [Fact]
        public void DocumentBatch_IsPushedAndFound_ThenDeleted()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            var batch = new CloudIndexableBatch();
            batch.AddOrUpdateDocument(new CloudIndexableDocument { DocumentId = "doc://home", Title = "Home page", OrderingId = 1 });

            // Upload flow: get an upload URI, upload the serialized batch there, then have the
            // source process that upload; only then is the document counted.
            FileUploadInfo upload = m_Client.GetFileUploadInfo();
            m_Client.UploadFile(upload.UploadUri, Encoding.UTF8.GetBytes(new JsonSerializer().SerializeToString(batch)));
            m_Client.SendDocumentBatch("web", upload);

            Assert.Equal(1, m_Client.GetDocumentCount());
            Assert.Equal("Home page", (string) m_Organization.AllDocuments.Single()["title"]);

            // Deleting with ordering id 2, after the push's 1, brings the count back to 0.
            m_Client.DeleteDocument("web", "doc://home", 2);
            Assert.Equal(0, m_Client.GetDocumentCount());
        }

        [Fact]
        public void PausedOrganization_IsReportedAndRefusesPushes_UntilResumed()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web" });
            m_Organization.Paused = true;

            Assert.True(m_Client.GetOrganizationStatus().Paused);
            var exception = Assert.Throws<HttpClientException>(() => m_Client.DeleteDocument("web", "doc://home", 1));
            Assert.Equal("ORGANIZATION_IS_PAUSED", exception.GetResponseBodyObject().ErrorCode);

            Assert.True(m_Client.ResumeOrganization());
            Assert.False(m_Client.GetOrganizationStatus().Paused);
        }

        [Fact]
        public void SecurityProviderCreation_NeedsRoomBesidesTheDefaultProvider_AndTheLicenceIsRefused()
        {
            // Allowed with the default limit; a limit of 1 is taken up by the default provider, so
            // creation is refused.
            Assert.True(m_Client.IsSecurityProviderCreationAllowed("testorg"));
            m_Organization.SecurityProvidersLimit = 1;
            Assert.False(m_Client.IsSecurityProviderCreationAllowed("testorg"));

            // The licence request for the organization is refused with an HttpClientException.
            Assert.Throws<HttpClientException>(() => m_Client.GetFullLicense("testorg"));
        }
    }
}
