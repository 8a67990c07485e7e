/*
 * Keeps one SearchTokenStore per organization id and search URI in a process-wide dictionary, so
 * repeated requests reuse each store and its token cache. The cloud and on-premises entry points
 * each check their inputs and differ only in the credential they pass and the cloud flag. Reset
 * empties the dictionary, so the next request builds fresh stores.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Search.Api.Proxy
{
    public class TokenStoreFactory : ITokenStoreFactory
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static: shared by every factory instance, so Reset on any one of them clears the stores
        /// for all.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ITokenStore> s_TokenStores = new ConcurrentDictionary<string, ITokenStore>();

        public ITokenStore GetCloudTokenStore(Uri p_RestSearchUri, string p_OrganizationId, string p_ApiKey, TimeSpan p_TokenExpiration)
        {
            Precondition.NotNull(p_RestSearchUri, () => p_RestSearchUri);
            Precondition.NotNull(p_OrganizationId, () => p_OrganizationId);
            Precondition.NotEmpty(p_ApiKey, () => p_ApiKey);

            return GetTokenStore(p_RestSearchUri, true, string.Empty, p_ApiKey, p_OrganizationId, p_TokenExpiration);
        }

        public ITokenStore GetOnPremisesTokenStore(Uri p_RestSearchUri, string p_OrganizationId, string p_ApplicationSecret, TimeSpan p_TokenExpiration)
        {
            Precondition.NotNull(p_RestSearchUri, () => p_RestSearchUri);
            Precondition.NotNull(p_OrganizationId, () => p_OrganizationId);
            Precondition.NotEmpty(p_ApplicationSecret, () => p_ApplicationSecret);

            return GetTokenStore(p_RestSearchUri, false, p_ApplicationSecret, string.Empty, p_OrganizationId, p_TokenExpiration);
        }

        public void Reset()
        {
            s_TokenStores.Clear();
            s_Logger.Info("Aldevel search token stores cleared.");
        }

        private ITokenStore GetTokenStore(Uri p_RestSearchUri, bool p_IsConnectedToCloud, string p_ApplicationSecret, string p_ApiKey, string p_OrganizationId, TimeSpan p_TokenExpiration)
        {
            // The key ignores mode, credential and lifetime, so a later call with the same
            // organization and URI gets the first store even if those values differ.
            string key = ComputeStoreKey(p_OrganizationId, p_RestSearchUri);
            if (s_Logger.IsDebugEnabled)
            {
                // Diagnostic only; another thread may add the store between this check and
                // GetOrAdd.
                bool storeExists = s_TokenStores.ContainsKey(key);
                s_Logger.Debug("Retrieving token store (key={0}). Store Exists: {1}.", key, storeExists);
            }

            // GetOrAdd may run the builder on more than one thread at once, but only one store is
            // kept and returned to all of them.
            var store = s_TokenStores.GetOrAdd(key, (p_Key) => new SearchTokenStore(p_RestSearchUri, p_IsConnectedToCloud, p_ApplicationSecret, p_ApiKey, p_OrganizationId, p_TokenExpiration));
            s_Logger.Debug("Retrieved token store (OrganizationId={0}, Search API Uri={1}). {2} stores in memory.", p_OrganizationId, p_RestSearchUri, s_TokenStores.Count);
            return store;
        }

        private string ComputeStoreKey(string p_OrganizationId, Uri p_RestSearchUri)
        {
            // Example: organization 'org1' gives 'org1;' followed by the URI text.
            return string.Format("{0};{1}", p_OrganizationId, p_RestSearchUri);
        }
    }
}
