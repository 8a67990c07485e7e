/*
 * Starts the cloud replacement with one organization on a free loopback port, points a licence
 * manager at it, and checks that a forced licence update fails. After the failure, every licence
 * query the test makes comes back negative or throws. The critical error handler is shared by the
 * whole process, so its delay is reset before and after, which keeps this refusal from affecting
 * other tests.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Exceptions;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Exceptions;
using CloudPlatform;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.Provider
{
    /// <summary>
    /// The licence manager against the cloud replacement, which grants no licence; no licence file exists.
    /// </summary>
    public class LicenseManagerTests
    {
        [Fact]
        public void WithoutALicence_TheManagerRefusesAndEveryFeatureIsOff()
        {
            // Loads a minimal host config when the current site root has none, as
            // LegacyRulesTests.EnsureHostConfig does.
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "licence-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
            // The process-wide critical error handler starts with no error, as after a restart.
            CriticalExceptionHandler.Instance.ResetDelay();
            // Binding to port 0 lets the system choose a free port, which is read back and
            // released for the server to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new Server("127.0.0.1", port);
            server.Store.AddOrganization("testorg", "Test");
            server.Start();
            try
            {
                var configuration = new CloudPlatformConfiguration { OrganizationId = "testorg", CloudPlatformUri = server.BaseUri, IndexingEndpointUri = server.BaseUri };
                configuration.SetUnencryptedApiKey("key-1234");
                var manager = new LicenseManager(configuration);

                // The cloud refuses: the critical error handler reports it, the refusal inside.
                var refusal = Assert.Throws<CriticalException>(() => manager.ForceUpdateLicense());
                Assert.IsType<LicenseNotFoundException>(refusal.InnerException);
                Assert.False(manager.IsLicenseValid());
                Assert.False(manager.IsFeatureEnabled(LicenseFeature.Analytics));
                Assert.ThrowsAny<System.Exception>(() => manager.GetLicenseInformation());
            }
            finally
            {
                // Runs in finally so that the handler is reset and the server stopped even when an
                // assertion fails.
                CriticalExceptionHandler.Instance.ResetDelay();
                server.Stop();
            }
        }
    }
}
