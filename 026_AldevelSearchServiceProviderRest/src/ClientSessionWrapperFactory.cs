/*
 * Creates ClientSessionWrapper instances for an index configuration and a user, and checks that
 * the REST search endpoint answers. The endpoint configuration is read from the Sitecore
 * configuration node on first need and then cached in m_Configuration for every later wrapper. The
 * index name comes from the configuration's SearchIndex, or from the default index when none is
 * set. The parameterless constructor wires the standard Sitecore, HTTP and index-fetching
 * implementations, and the internal one accepts substitutes.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Http;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils;
using System.Web;

namespace Aldevel.SearchServiceProvider.Rest
{
    public class ClientSessionWrapperFactory : IClientSessionWrapperFactory, IRestClientSessionWrapper
    {
        /// <summary>
        /// Returned as is by GetRestHttpHandler; it stays null until someone assigns it.
        /// </summary>
        public IHttpHandler HttpHandler
        {
            get;
            set;
        }

        /// <summary>
        /// Query expression that ValidateServiceAvailability sends to test whether the endpoint
        /// answers.
        /// </summary>
        private const string PING_REQUEST_QUERY = "@uri";

        /// <summary>
        /// Not readonly because EnsureRestEndpointConfiguration fills it on first use.
        /// </summary>
        private RestEndpointConfiguration m_Configuration;

        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IHttpClientFactory m_HttpClientFactory;
        private readonly IHttpContextProvider m_HttpContextProvider;
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

        public ClientSessionWrapperFactory() : this(new SitecoreFactoryWrapper(), new HttpClientFactory(), new HttpContextProvider(), new AldevelIndexFetcher(), new SitecoreContextWrapper())
        {
        }
        
        internal ClientSessionWrapperFactory(ISitecoreFactory p_SitecoreFactory, IHttpClientFactory p_HttpClientFactory, IHttpContextProvider p_HttpContextProvider, IAldevelIndexFetcher p_AldevelIndexFetcher, ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);
            Precondition.NotNull(p_HttpContextProvider, () => p_HttpContextProvider);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_SitecoreFactory = p_SitecoreFactory;
            m_HttpClientFactory = p_HttpClientFactory;
            m_HttpContextProvider = p_HttpContextProvider;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_SitecoreContext = p_SitecoreContext;
        }

        /// <summary>
        /// Runs a real query with the ping expression as the configured Sitecore user, and any
        /// exception from ExecuteQuery reaches the caller as the failure signal. A 429 reply is
        /// absorbed inside ExecuteQuery, so it does not make this method throw.
        /// </summary>
        public void ValidateServiceAvailability(AldevelIndexConfiguration p_IndexConfiguration)
        {
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);

            var restConfiguration = EnsureRestEndpointConfiguration();
            string indexName = GetIndexNameOrDefault(p_IndexConfiguration);

            var clientSessionWrapper = GetClientSessionWrapper(restConfiguration, indexName, p_IndexConfiguration.SitecoreUsername);
            var queryParams = new QueryParams
            {
                Expression = PING_REQUEST_QUERY
            };

            clientSessionWrapper.ExecuteQuery(queryParams);
        }

        public IClientSessionWrapper GetClientSessionWrapper(AldevelIndexConfiguration p_IndexConfiguration, string p_SecurityProviderName, string p_UserName)
        {
            var restConfiguration = EnsureRestEndpointConfiguration();
            string indexName = GetIndexNameOrDefault(p_IndexConfiguration);
            return new ClientSessionWrapper(m_HttpClientFactory, m_HttpContextProvider, restConfiguration, UrlUtilitiesProvider.GetInstance(), indexName, p_UserName);
        }

        public IHttpHandler GetRestHttpHandler()
        {
            return HttpHandler;
        }

        /// <summary>
        /// Loads the configuration only while the cached field is null, so the node is read on the
        /// first call and the same object is reused afterwards.
        /// </summary>
        private RestEndpointConfiguration EnsureRestEndpointConfiguration()
        {
            if (m_Configuration == null)
            {
                m_Configuration = GetRestEndpointConfiguration();
            }

            return m_Configuration;
        }

        private RestEndpointConfiguration GetRestEndpointConfiguration()
        {
            const string configPath = "/sitecore/aldevel/restEndpointConfiguration";
            var xmlNode = m_SitecoreFactory.GetConfigNode(configPath);
            return m_SitecoreFactory.CreateObject<RestEndpointConfiguration>(xmlNode);
        }

        private string GetIndexNameOrDefault(AldevelIndexConfiguration p_Configuration)
        {
            // Falls back to the default index only when SearchIndex is null; in both cases the
            // index's Name is what the wrapper gets.
            return (p_Configuration.SearchIndex ?? AldevelIndexUtilities.GetDefaultAldevelIndex(m_SitecoreContext, m_AldevelIndexFetcher)).Name;
        }

        private IClientSessionWrapper GetClientSessionWrapper(RestEndpointConfiguration p_RestConfiguration, string p_IndexName, string p_Username)
        {
            return new ClientSessionWrapper(m_HttpClientFactory, m_HttpContextProvider, p_RestConfiguration, UrlUtilitiesProvider.GetInstance(), p_IndexName, p_Username);
        }
    }
}
