/*
 * Decorator that caches the Swagger document produced by another provider, keyed by API name and
 * version, so each document is built once per key.
 */
using System.Collections.Concurrent;
using Aldevel.Framework.CNL;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Providers
{
    public class CachedSwaggerProvider : ISwaggerProvider
    {
        private readonly string m_ApiName;
        private readonly ISwaggerProvider m_SwaggerProvider;

        /// <summary>
        /// Static, so every instance and API shares one cache. Keys stay apart only through the API
        /// name prefix, e.g. "Orders_v2".
        /// </summary>
        static private ConcurrentDictionary<string, SwaggerDocument> s_Cache = new ConcurrentDictionary<string, SwaggerDocument>();

        public CachedSwaggerProvider(string p_ApiName, ISwaggerProvider p_SwaggerProvider)
        {
            Precondition.NotEmpty(p_ApiName, () => p_ApiName);
            Precondition.NotNull(p_SwaggerProvider, () => p_SwaggerProvider);

            m_ApiName = p_ApiName;
            m_SwaggerProvider = p_SwaggerProvider;
        }

        #region ISwaggerProvider

        public SwaggerDocument GetSwagger(string p_RootUrl, string p_ApiVersion)
        {
            Precondition.NotEmpty(p_RootUrl, () => p_RootUrl);
            Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);

            string key = string.Format("{0}_{1}", m_ApiName, p_ApiVersion);

            // GetOrAdd may run the inner provider more than once when first requests arrive
            // concurrently, but only one document is stored and returned.
            return s_Cache.GetOrAdd(key, p_Key => m_SwaggerProvider.GetSwagger(p_RootUrl, p_ApiVersion));
        }

        #endregion

        internal void ClearCache()
        {
            s_Cache.Clear();
        }
    }
}
