/*
 * Hands out search tokens for sets of user IDs and keeps each one in an in-memory cache keyed by
 * those IDs. GetSearchToken looks in the cache first. On a miss it calls RetrieveNewSearchToken,
 * which POSTs the user IDs and the requested lifetime as JSON to the "token" endpoint under the
 * REST search URI. The token is then cached until its lifetime minus a safety delay has passed. In
 * cloud mode the request authenticates with the API key and adds the organization ID to the query,
 * otherwise it uses the application secret.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Caching;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using System.Runtime.Serialization.Json;
using Aldevel.Framework.Utils;

namespace Aldevel.Search.Api.Proxy
{
    public class SearchTokenStore : ITokenStore
    {
        private const string SEARCH_TOKEN_CACHE_NAME = "AldevelSearchTokenCache";
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used by the public constructors, so tokens built through them leave the cache 15 minutes
        /// before the lifetime they were requested with.
        /// </summary>
        internal static readonly TimeSpan s_DefaultSearchTokenExpirationSafetyDelay = TimeSpan.FromMinutes(15);

        private readonly IHttpWebRequestFactory m_RequestFactory;
        private readonly bool m_IsConnectedToCloud;
        private readonly string m_ApiKey;
        private readonly string m_ApplicationSecret;
        private readonly IMemoryCache m_Cache;
        private readonly string m_OrganizationId;
        private readonly Uri m_RestSearchUri;
        private readonly TimeSpan m_SearchTokenExpirationSafetyDelay;
        private readonly TimeSpan m_SearchTokenExpiration;

        /// <summary>
        /// Non-cloud setup: the API key and organization ID are set empty, and the false cloud flag
        /// means neither is ever read.
        /// </summary>
        public SearchTokenStore(
            Uri p_RestSearchUri,
            string p_ApplicationSecret,
            TimeSpan p_SearchTokenExpiration)
            : this(p_RestSearchUri, false, p_ApplicationSecret, string.Empty, string.Empty, p_SearchTokenExpiration)
        {
        }

        public SearchTokenStore(
            Uri p_RestSearchUri,
            bool p_IsConnectedToCloud,
            string p_ApplicationSecret,
            string p_ApiKey,
            string p_OrganizationId,
            TimeSpan p_SearchTokenExpiration)
            : this(new MemoryCache(SEARCH_TOKEN_CACHE_NAME), new HttpWebRequestFactory(),
                p_RestSearchUri, p_IsConnectedToCloud, p_ApplicationSecret, p_ApiKey, p_OrganizationId, p_SearchTokenExpiration,
                s_DefaultSearchTokenExpirationSafetyDelay)
        {
        }

        /// <summary>
        /// Lets the cache and request factory be injected. Only those two and the safety delay are
        /// checked; the URI and credentials are stored as given.
        /// </summary>
        internal SearchTokenStore(
            IMemoryCache p_SearchTokenCache,
            IHttpWebRequestFactory p_RequestFactory,
            Uri p_RestSearchUri,
            bool p_IsConnectedToCloud,
            string p_ApplicationSecret,
            string p_ApiKey,
            string p_OrganizationId,
            TimeSpan p_SearchTokenExpiration,
            TimeSpan p_SearchTokenExpirationSafetyDelay
            )
        {
            Precondition.NotNull(p_SearchTokenCache, () => p_SearchTokenCache);
            Precondition.NotNull(p_RequestFactory, () => p_RequestFactory);
            Precondition.IsTrue(p_SearchTokenExpirationSafetyDelay > TimeSpan.Zero,
                "The search token expiration safety delay must be greater than zero.");

            m_Cache = p_SearchTokenCache;
            m_RequestFactory = p_RequestFactory;
            m_RestSearchUri = p_RestSearchUri;
            m_IsConnectedToCloud = p_IsConnectedToCloud;
            m_ApplicationSecret = p_ApplicationSecret;
            m_ApiKey = p_ApiKey;
            m_OrganizationId = p_OrganizationId;
            m_SearchTokenExpiration = p_SearchTokenExpiration;
            m_SearchTokenExpirationSafetyDelay = p_SearchTokenExpirationSafetyDelay;
        }

        /// <summary>
        /// A cached null or empty string counts as a miss. A failed retrieval throws before
        /// anything is cached, so the next call tries again.
        /// </summary>
        public string GetSearchToken(UserID[] p_UserIds)
        {
            var cacheKey = ComputeCacheKey(p_UserIds);
            var searchToken = m_Cache.Get<string>(cacheKey);

            if (string.IsNullOrEmpty(searchToken))
            {
                var retrieveTime = DateTime.Now;
                searchToken = RetrieveNewSearchToken(p_UserIds);
                var retrieveElapsed = DateTime.Now - retrieveTime;
                s_Logger.Info(
                    $"Retrieved new search token for key {cacheKey} in {retrieveElapsed.TotalMilliseconds}ms");

                // remove the safety delay
                var tokenExpirationDate = DateTime.Now.Add(m_SearchTokenExpiration).Subtract(m_SearchTokenExpirationSafetyDelay);
                // Example: with a 60-minute lifetime and the 15-minute delay, a token fetched at
                // 10:00 stays cached until 10:45. A caller never gets a token in its last 15
                // minutes. If the lifetime is not longer than the delay, the expiry is already at
                // or before now when set.
                m_Cache.Set(cacheKey, searchToken, tokenExpirationDate);
            }
            else
            {
                s_Logger.Debug($"Loaded search token from cache for key {cacheKey}");
            }

            return searchToken;
        }

        private string ComputeCacheKey(UserID[] p_UserIds)
        {
            // The key depends on order: IDs a,b give "a|b" and b,a give "b|a", so they get
            // separate cache entries and tokens. An empty array gives an empty key.
            return string.Join("|", p_UserIds.Select(userId => userId.ToString()));
        }

        private string RetrieveNewSearchToken(UserID[] p_UserIds)
        {
            var authenticationKey = m_IsConnectedToCloud ? m_ApiKey : m_ApplicationSecret;
            var searchApiJsonUri = "token";
            if (m_IsConnectedToCloud)
            {
                searchApiJsonUri += "?organizationId=" + m_OrganizationId;
            }
            var searchTokenUri = new Uri(m_RestSearchUri, searchApiJsonUri);
            var searchTokenRequest = m_RequestFactory.Create(searchTokenUri);

            searchTokenRequest.Method = "POST";
            searchTokenRequest.ContentType = "application/json";
            searchTokenRequest.Headers.Add("Authorization", "Bearer " + authenticationKey);

            var body = new RestSearchTokenRequest
            {
                userIds = p_UserIds.Select(userId => userId.ToRestUserID()).ToArray(),
                validFor = (int) m_SearchTokenExpiration.TotalMilliseconds
            };
            // The body has to be written before GetResponse sends the request.
            body.WriteToStream(searchTokenRequest.GetRequestStream());

            IHttpWebResponse response;
            try
            {
                response = searchTokenRequest.GetResponse();
            }
            catch (WebException ex)
            {
                string restExceptionMessage;
                HttpStatusCode statusCode;
                // For HTTP error statuses the WebException carries the server's response, whose
                // body becomes the exception message.
                if (ex.Response != null)
                {
                    var errorResponse = (System.Net.HttpWebResponse) ex.Response;
                    var responseStream = errorResponse.GetResponseStream();
                    restExceptionMessage = StreamUtilities.ReadAsString(responseStream);
                    statusCode = errorResponse.StatusCode;
                }
                else
                {
                    // No response received.
                    restExceptionMessage = ex.Message;
                    // Status 0 marks that no HTTP response arrived at all, e.g. a connection
                    // failure.
                    statusCode = 0;
                }
                throw new CouldNotRetrieveSearchTokenException("Could not retrieve a search token", statusCode,
                    restExceptionMessage, ex);
            }

            // Catches responses that did not raise a WebException but are still not 200, such as
            // other 2xx statuses.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Search token request failed with HTTP status " + response.StatusCode);
            }

            // Only the "token" field of the JSON reply is kept.
            string token = RestSearchTokenResponse.ReadFromStream(response.GetResponseStream()).token;
            // Closed once read: its connection goes back to the pool for the next calls to the search API.
            response.Close();
            return token;
        }
    }
}
