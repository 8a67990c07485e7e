/*
 * Checks whether each on-premise dependency of the search provider can be reached, and reports one
 * VerificationResponse per check. Every public Get...State method wraps a probe in VerifyComponent
 * from the base verifier, and the probe returns Success only if it completes. The Admin Service,
 * index server (CES) and security provider checks use a client built from the configured admin
 * service settings. The RabbitMQ check opens a queue connection, and the search service check runs
 * a one-result query. GetTestNames and GetTestResults expose the same five checks in the same
 * order, and the name constants serve as the component names.
 */
using System;
using Aldevel.AbstractLayer.Communication.Queue;
using Aldevel.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using System.Linq;
using System.Security.Principal;

namespace Aldevel.SearchProvider.Applications
{
    public class OnPremiseStateVerifier : BaseVerifier
    {
        /// <summary>
        /// Display names of the five checks. GetTestResults passes each one as the component name
        /// of its own check, and GetTestNames lists them all.
        /// </summary>
        public const string ADMIN_SERVICE = "Admin Service";
        public const string CES = "Aldevel Enterprise Search";
        public const string SEARCH_SERVICE = "Aldevel Search Web Service";
        public const string SECURITY_PROVIDER = "Aldevel Security Provider";
        public const string RABBITMQ = "RabbitMQ";

        /// <summary>
        /// Supplies the admin service settings, the farm and security provider names, the queue URI
        /// and the search service provider that the checks read.
        /// </summary>
        private readonly AldevelIndexConfiguration m_IndexConfiguration;
        private readonly IAdminServiceClientFactory m_AdminServiceClientFactory;
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly IRabbitMqConnectionFactory m_RabbitMqConnectionFactory;

        /// <summary>
        /// Builds the default collaborators and points the RabbitMQ connection factory at the
        /// configured QueueUri.
        /// </summary>
        public OnPremiseStateVerifier(AldevelIndexConfiguration p_IndexConfiguration)
            : this(p_IndexConfiguration, new AdminServiceClientFactory(), new AldevelIndexFetcher(), new RabbitMqConnectionFactory(p_IndexConfiguration.QueueUri))
        {
        }

        /// <summary>
        /// Takes every collaborator from the caller, and each argument must be non-null.
        /// </summary>
        public OnPremiseStateVerifier(AldevelIndexConfiguration p_IndexConfiguration, IAdminServiceClientFactory p_AdminServiceClientFactory, IAldevelIndexFetcher p_AldevelIndexFetcher, IRabbitMqConnectionFactory p_RabbitMqConnectionFactory)
        {
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_AdminServiceClientFactory, () => p_AdminServiceClientFactory);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_RabbitMqConnectionFactory, () => p_RabbitMqConnectionFactory);

            m_IndexConfiguration = p_IndexConfiguration;
            m_AdminServiceClientFactory = p_AdminServiceClientFactory;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_RabbitMqConnectionFactory = p_RabbitMqConnectionFactory;
        }

        public VerificationResponse GetAdminServiceState(string p_ComponentName)
        {
            return VerifyComponent(delegate
            {
                // Only reaching the service matters here, because Ping gives nothing to inspect.
                GetAdminServiceClientWrapper().Ping();

                return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
            }, p_ComponentName);
        }

        public VerificationResponse GetCesState(string p_ComponentName)
        {
            return VerifyComponent(delegate
            {
                // The returned collection names are discarded. The call completing is what shows
                // the index server answers through the admin service.
                GetAdminServiceClientWrapper().GetCollectionNames();

                return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
            }, p_ComponentName);
        }

        public VerificationResponse GetRabbitMqState(string p_ComponentName)
        {
            return VerifyComponent(delegate
            {
                // The connection is opened and disposed at once. Being able to open it is the
                // whole check, and disposing it keeps the probe from leaving a connection behind.
                using (m_RabbitMqConnectionFactory.CreateConnection())
                {
                    return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
                }
            }, p_ComponentName);
        }

        public VerificationResponse GetSearchServiceState(string p_ComponentName)
        {
            VerificationResponse response = VerifyComponent(delegate
            {
                VerifySearchService();

                return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
            }, p_ComponentName);

            // Two known failure causes are rewritten into clearer messages. All other failures,
            // and every success, are returned unchanged.
            if (response.Status == VerificationResponseStatus.Failure)
            {
                // An unreachable index server stays a Failure, but gets a fixed message while
                // keeping the original ErrorDetails.
                if (IsIndexingServerNotAvailableException(response.ErrorDetails))
                {
                    response = new VerificationResponse(VerificationResponseStatus.Failure,
                        "The index server is not available.", response.ErrorDetails, p_ComponentName);
                }
                else if (IsSecurityProviderNotReadyException(response.ErrorDetails))
                {
                    // A security provider that is not registered yet is downgraded to a Warning,
                    // whose message tells how to register it by synchronizing the cloud
                    // configuration.
                    response = new VerificationResponse(VerificationResponseStatus.Warning,
                        "The security provider has not been registered. To fix the issue, synchronize your Aldevel Cloud Configuration. In the Sitecore Control Panel, under Aldevel Search, select Actions >  Synchronize Aldevel Cloud Configuration.",
                        response.ErrorDetails,
                        p_ComponentName);
                }
            }
            return response;
        }


        public VerificationResponse GetSecurityProviderState(string p_ComponentName)
        {
            return VerifyComponent(delegate
            {
                IAdminServiceClient l_AdminServiceClient = GetAdminServiceClientWrapper();

                // The name passed to the health query is built from the configured farm name and
                // security provider name.
                AldevelIndexNamesBuilder l_IndexNamesBuilder = new AldevelIndexNamesBuilder("Dummy", UrlUtilitiesProvider.GetInstance());
                l_IndexNamesBuilder.SetFarmName(m_IndexConfiguration.FarmName);
                l_IndexNamesBuilder.SetSecurityProviderName(m_IndexConfiguration.SecurityProviderName);
                bool l_IsHealthy = l_AdminServiceClient.IsSecurityProviderHealthy(l_IndexNamesBuilder.BuildSecurityProviderName());
                // An unhealthy provider gives a Failure response with FAILURE_MESSAGE directly
                // from the probe, rather than through a thrown error.
                string l_Message = l_IsHealthy ? SUCCESS_MESSAGE : FAILURE_MESSAGE;
                return new VerificationResponse(l_IsHealthy ? VerificationResponseStatus.Success : VerificationResponseStatus.Failure, l_Message, p_ComponentName);
            }, p_ComponentName);
        }

        /// <summary>
        /// Asks the factory for a client on each call, using the configured admin service settings.
        /// </summary>
        private IAdminServiceClient GetAdminServiceClientWrapper()
        {
            return m_AdminServiceClientFactory.GetAdminServiceClient(m_IndexConfiguration.AdminServiceConfiguration);
        }

        private void VerifySearchService()
        {
            IClientSessionWrapperFactory searchServiceProvider = m_IndexConfiguration.SearchServiceProvider;

            // Availability is validated first, so an unreachable service fails here before any
            // index lookup or session is attempted.
            searchServiceProvider.ValidateServiceAvailability(m_IndexConfiguration);

            // The first fetched index that implements IProviderIndex supplies the security
            // provider name, and other index types are skipped.
            IProviderIndex l_Index = m_AldevelIndexFetcher.GetAldevelSearchIndexes().OfType<IProviderIndex>().FirstOrDefault();

            if (l_Index == null)
            {
                throw new InvalidOperationException("Unable to retrieve the security provider name because no Aldevel index was found.");
            }

            string l_SecurityProviderName = l_Index.IndexNamesBuilder.BuildSecurityProviderName();
            // The search session is opened under the name of the current Windows identity.
            string l_UserIdentity = WindowsIdentity.GetCurrent(false).Name;
            IClientSessionWrapper l_ClientWrapper = searchServiceProvider.GetClientSessionWrapper(m_IndexConfiguration, l_SecurityProviderName, l_UserIdentity);

            // A query on @sysuri asking for one result is enough to prove the session can execute
            // searches. Its results are never read.
            const string EXPRESSION_TO_SEARCH = "@sysuri";
            const uint NUMBER_RESULTS_TO_RETURN = 1;

            QueryParams l_QueryParams = new QueryParams { Expression = EXPRESSION_TO_SEARCH, NumberOfResults = NUMBER_RESULTS_TO_RETURN };
            l_ClientWrapper.ExecuteQuery(l_QueryParams);
        }

        /// <summary>
        /// Lists the names in the same order in which GetTestResults runs the checks, so names and
        /// results line up by position.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> GetTestNames()
        {
            return new [] { ADMIN_SERVICE, CES, RABBITMQ, SEARCH_SERVICE, SECURITY_PROVIDER };
        }

        public override System.Collections.Generic.IEnumerable<VerificationResponse> GetTestResults()
        {
            // Runs all five checks in turn on every call, and labels each one with its name
            // constant.
            return new[] 
                { 
                    GetAdminServiceState(ADMIN_SERVICE), 
                    GetCesState(CES), 
                    GetRabbitMqState(RABBITMQ), 
                    GetSearchServiceState(SEARCH_SERVICE), 
                    GetSecurityProviderState(SECURITY_PROVIDER) 
                };
        }
    }
}
