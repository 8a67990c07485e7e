/*
 * Tests for the diagnostic page's state verifiers, each run against a host config that the
 * constructor writes to a fresh temporary folder and loads through Factory.Load. xUnit makes a new
 * instance for each test, so each test starts from that config and Dispose reloads the previous
 * root afterwards. Some tests start a ProviderHost, whose organization and index the verifiers
 * then report on. Others rewrite the temporary config or build an on-premises verifier from
 * hand-made parts, so no host is needed. Factory's loaded config is process-wide, so a test that
 * reloads it changes what later code in the process reads.
 */
using System.IO;
using System.Linq;
using System;
using Aldevel.AbstractLayer.Communication.Queue;
using Aldevel.AdminService;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.Applications;
using Aldevel.SearchProvider.Applications.Admin;
using Aldevel.SearchProvider.Applications.Admin.SecurityDetails;
using Aldevel.SearchProvider.Utils.SecurityProviderConversion;
using Aldevel.Tests.Provider;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.Admin
{
    /// <summary>
    /// The diagnostic page's state verifiers, against the cloud replacement and the stand-in host.
    /// </summary>
    public class StateVerifierTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this still holds the root that
        /// was loaded before the test, not the temporary one.
        /// </summary>
        private readonly string m_PreviousRoot = Factory.SiteRoot;

        // A host config without the plug-in's include configs; the one loaded before comes back on Dispose.
        public StateVerifierTests()
        {
            // The random folder name gives each test instance its own root, so one test's
            // rewritten config cannot reach another's.
            string root = Path.Combine(Path.GetTempPath(), "states-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            // Only an empty settings element and no aldevel section, which is what makes the test
            // without the index configuration get just the enabled check.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
            Factory.Load(root);
        }

        public void Dispose()
        {
            // Reloads only when the earlier root still has its config; otherwise the temporary
            // config stays loaded.
            if (File.Exists(Path.Combine(m_PreviousRoot, "App_Config", "Sitecore.config")))
            {
                Factory.Load(m_PreviousRoot);
            }
        }

        [Fact]
        public void DiagnosticStates_ReportEachComponent_AgainstTheCloudReplacement_AndAnUnprovisionedOrganizationFails()
        {
            using (var host = new ProviderHost())
            {
                // Initialize runs once, and each RefreshComponentStatesSection then recomputes the
                // states that GetVerificationResponses returns, as the second refresh after the
                // organization is unprovisioned shows.
                var wrapper = new StateVerifierWrapper(new SitecoreFactoryWrapper());
                wrapper.Initialize();
                wrapper.RefreshComponentStatesSection();

                // ToDictionary throws on a repeated component name, so this also checks that each
                // component reports only once.
                var states = wrapper.GetVerificationResponses().ToDictionary(state => state.ComponentName);
                // Assert.Equal compares the two sequences in order, so the order of the keys
                // matters as well as which ones are there.
                Assert.Equal(new[] { StateVerifier.ALDEVEL_ENABLED, CommonStateVerifier.INDEX_CRAWLERS, PipelineVerifier.PIPELINES, CommonStateVerifier.REST_ENDPOINT, CloudStateVerifier.PLATFORM_STATUS,
                    CloudStateVerifier.ORGANIZATION_STATUS, CloudStateVerifier.SOURCES_ENDPOINT, CommonStateVerifier.SITECORE_CONFIG }, states.Keys);
                // This host registers no REST endpoint site; every other component is up.
                Assert.Equal(VerificationResponseStatus.Failure, states[CommonStateVerifier.REST_ENDPOINT].Status);
                Assert.All(states.Values.Where(state => state.ComponentName != CommonStateVerifier.REST_ENDPOINT), state => Assert.Equal(VerificationResponseStatus.Success, state.Status));

                // The host's organization is changed in place, and only the refresh that follows
                // picks up the change.
                host.Organization.Provisioned = false;
                wrapper.RefreshComponentStatesSection();
                VerificationResponse organizationState = wrapper.GetVerificationResponses().Single(state => state.ComponentName == CloudStateVerifier.ORGANIZATION_STATUS);
                Assert.Equal(VerificationResponseStatus.Failure, organizationState.Status);
                Assert.Equal("The organization is not provisioned.", organizationState.Message);
            }
        }

        [Fact]
        public void HostWithoutTheIndexConfiguration_ReportsOnlyThatTheProductIsNotEnabled()
        {
            // No ProviderHost is started, so only the constructor's config (with no aldevel
            // section) is loaded.
            var wrapper = new StateVerifierWrapper(new SitecoreFactoryWrapper());

            wrapper.Initialize();
            wrapper.RefreshComponentStatesSection();

            // Single fails unless exactly one response comes back, which checks that the other
            // verifiers are skipped.
            VerificationResponse state = wrapper.GetVerificationResponses().Single();
            Assert.Equal(StateVerifier.ALDEVEL_ENABLED, state.ComponentName);
            Assert.Equal(VerificationResponseStatus.Failure, state.Status);
            Assert.True(wrapper.HasAFailedTest());
        }

        [Fact]
        public void IndexConfigurationWithoutTheCloudPlatform_IsNotACloudEnvironment()
        {
            // Factory.SiteRoot is the temporary root here, so this overwrite stays inside the
            // test's own folder; the reload that follows makes it take effect.
            File.WriteAllText(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config"),
                "<sitecore><settings /><aldevel><defaultIndexConfiguration type=\"Aldevel.Framework.Configuration.AldevelIndexConfiguration, Aldevel.Framework\" /></aldevel></sitecore>");
            Factory.Load(Factory.SiteRoot);

            // An index configuration with no cloud platform configured in it is enough for the
            // verifier to report that this is not a cloud environment.
            Assert.False(new StateVerifier().IsCloudEnvironment);
        }
    
        [Fact]
        public void SecurityProviders_OfTheInitializedIndexes_AreListedThroughTheConversionHelpersTheyRegistered()
        {
            // Helpers are kept by security provider name for the process: earlier hosts' indexes registered theirs under this one.
            new SecurityProviderConversionHelperFactory().ResetHelperContainer();
            using (var host = new ProviderHost())
            {
                // Single also checks that the initialized indexes yield exactly one security
                // provider.
                SecurityProviderDetails details = new SecurityProvidersDetailsFetcher().GetAllSecurityProvidersDetails(new AldevelIndexFetcher()).Single();

                // The organization has no provider of the older model: the index's helper counts it converted to expanded permissions.
                Assert.Equal(host.Index.IndexNamesBuilder.BuildCloudSecurityProviderName(), details.SecurityProviderName);
            }
        }

        /// <summary>
        /// Every availability check throws with whatever Error holds at that moment, so one
        /// instance covers several error cases by changing Error between calls.
        /// </summary>
        private class FailingSearchService : IClientSessionWrapperFactory
        {
            public string Error { get; set; }
            public void ValidateServiceAvailability(AldevelIndexConfiguration p_IndexConfiguration) => throw new InvalidOperationException(Error);
            public IClientSessionWrapper GetClientSessionWrapper(AldevelIndexConfiguration p_IndexConfiguration, string p_SecurityProviderName, string p_UserName) => null;
        }

        [Fact]
        public void OnPremisesErrors_SearchServiceClassifiedByTheirMessages_AndAnUnreachableAdminServiceFails()
        {
            var searchService = new FailingSearchService();
            var adminService = new AdminServiceConfiguration { AdminServiceUri = "http://127.0.0.1:" + Rest.ProxyHttpHandlerTests.FreePort() + "/AdminService" };
            var verifier = new OnPremiseStateVerifier(new AldevelIndexConfiguration { SearchServiceProvider = searchService, AdminServiceConfiguration = adminService }, new AdminServiceClientFactory(), new AldevelIndexFetcher(), new RabbitMqConnectionFactory("amqp://127.0.0.1"));

            // These three messages cover the cases checked below: the unknown-service SOAP fault
            // fails with a fixed message, the invalid-security-provider error only warns, and any
            // other text fails with the message passed on as it is.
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

            // Nothing listens there (under Mono the SOAP binding can't even be built); the component is reported failed with its cause.
            VerificationResponse adminServiceDown = verifier.GetAdminServiceState(OnPremiseStateVerifier.ADMIN_SERVICE);
            // The failure carries the admin service's component name and the cause in
            // ErrorDetails, rather than throwing.
            Assert.Equal(VerificationResponseStatus.Failure, adminServiceDown.Status);
            Assert.Equal(OnPremiseStateVerifier.ADMIN_SERVICE, adminServiceDown.ComponentName);
            Assert.NotEmpty(adminServiceDown.ErrorDetails);
        }
    }
}
