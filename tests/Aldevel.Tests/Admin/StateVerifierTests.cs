using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System;
using Aldevel.AbstractLayer.Communication.Queue;
using Aldevel.AdminService;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.Applications;
using Aldevel.SearchProvider.Applications.Admin;
using CloudPlatform;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.Admin
{
    /// <summary>
    /// The diagnostic page's state verifiers, against the cloud replacement and the stand-in host.
    /// </summary>
    public class StateVerifierTests
    {
        // A host config without the plug-in's include configs.
        public StateVerifierTests()
        {
            string root = Path.Combine(Path.GetTempPath(), "states-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
            Factory.Load(root);
        }

        [Fact]
        public void CloudStates_ReportEachComponent_AndAnUnprovisionedOrganizationFails()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new Server("127.0.0.1", port);
            Organization organization = server.Store.AddOrganization("stateorg", "State");
            server.Start();
            try
            {
                var configuration = new CloudPlatformConfiguration { OrganizationId = "stateorg", CloudPlatformUri = server.BaseUri, IndexingEndpointUri = server.BaseUri };
                configuration.SetUnencryptedApiKey("key-1234");
                var verifier = new CloudStateVerifier(configuration);

                var states = verifier.GetTestResults().ToList();
                Assert.Equal(verifier.GetTestNames(), states.Select(state => state.ComponentName));
                Assert.All(states, state => Assert.Equal(VerificationResponseStatus.Success, state.Status));

                organization.Provisioned = false;
                VerificationResponse organizationState = verifier.GetOrganizationStatusState(CloudStateVerifier.ORGANIZATION_STATUS);
                Assert.Equal(VerificationResponseStatus.Failure, organizationState.Status);
                Assert.Equal("The organization is not provisioned.", organizationState.Message);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void HostWithoutTheIndexConfiguration_ReportsOnlyThatTheProductIsNotEnabled()
        {
            var wrapper = new StateVerifierWrapper(new SitecoreFactoryWrapper());

            wrapper.Initialize();
            wrapper.RefreshComponentStatesSection();

            VerificationResponse state = wrapper.GetVerificationResponses().Single();
            Assert.Equal(StateVerifier.ALDEVEL_ENABLED, state.ComponentName);
            Assert.Equal(VerificationResponseStatus.Failure, state.Status);
            Assert.True(wrapper.HasAFailedTest());
        }
    
        private class FailingSearchService : IClientSessionWrapperFactory
        {
            public string Error { get; set; }
            public void ValidateServiceAvailability(AldevelIndexConfiguration p_IndexConfiguration) => throw new InvalidOperationException(Error);
            public IClientSessionWrapper GetClientSessionWrapper(AldevelIndexConfiguration p_IndexConfiguration, string p_SecurityProviderName, string p_UserName) => null;
        }

        [Fact]
        public void SearchServiceErrors_AreClassifiedByTheirMessages()
        {
            var searchService = new FailingSearchService();
            var verifier = new OnPremiseStateVerifier(new AldevelIndexConfiguration { SearchServiceProvider = searchService }, new AdminServiceClientFactory(), new AldevelIndexFetcher(), new RabbitMqConnectionFactory("amqp://127.0.0.1"));

            searchService.Error = "Call returned SOAP fault UnknownService: AldevelSearchService";
            VerificationResponse unavailable = verifier.GetSearchServiceState(OnPremiseStateVerifier.SEARCH_SERVICE);
            searchService.Error = "CES::SearchServerException: The security provider is not valid";
            VerificationResponse notReady = verifier.GetSearchServiceState(OnPremiseStateVerifier.SEARCH_SERVICE);
            searchService.Error = "Timeout";
            VerificationResponse other = verifier.GetSearchServiceState(OnPremiseStateVerifier.SEARCH_SERVICE);

            Assert.Equal(VerificationResponseStatus.Failure, unavailable.Status);
            Assert.Equal("The index server is not available.", unavailable.Message);
            Assert.Equal(VerificationResponseStatus.Warning, notReady.Status);
            Assert.Equal(VerificationResponseStatus.Failure, other.Status);
            Assert.Equal("Timeout", other.Message);
        }
    }
}
