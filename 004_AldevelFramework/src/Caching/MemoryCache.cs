using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Caching;

using Aldevel.Framework.CNL;

using Aldevel.Framework.Log;


namespace Aldevel.Framework.Caching
{
    /// <summary>
    /// A cache which can store any object locally.
    /// </summary>
    /// <seealso cref="Aldevel.Framework.Caching.IMemoryCache" />
    public class MemoryCache : IMemoryCache
    {
        #region Static

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion


        #region Fields & Properties

        private readonly System.Runtime.Caching.MemoryCache m_Cache;

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryCache"/> class.
        /// </summary>
        /// <param name="p_CacheConfigurationName">Name of the cache configuration section from the sitecore configuration</param>
        /// <remarks>If the configuration section is not expected, the memory cache will not load configuration settings.</remarks>
        public MemoryCache(string p_CacheConfigurationName)
        {
            // The name identifies this MemoryCache instance. An empty name is rejected here,
            // before the cache is constructed.
            Precondition.NotEmpty(p_CacheConfigurationName, () => p_CacheConfigurationName);

            // A null value for the 'config' parameter refers to the default application configuration.
            // FYI: ConfigurationManager.GetSection will throw if the section name called is not expected
            m_Cache = new System.Runtime.Caching.MemoryCache(p_CacheConfigurationName, null);
        }

        public void Dispose()
        {
            // Disposes the underlying System.Runtime.Caching cache. This wrapper must not be used
            // afterwards.
            m_Cache.Dispose();
        }
        #endregion


        #region Implementation of ICacheAccessor

        /// <summary>Gets an element from the cache.</summary>
        /// <remarks>If element is not set in cache, default(T) is returned.</remarks>
        /// <typeparam name="T">Type of the retrieved element.</typeparam>
        /// <param name="p_Key">Cache key of the element to find.</param>
        /// <returns>The element.</returns>
        public T Get<T>(string p_Key)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);

            T result = default(T);
            // Returns null when the key is missing or has expired.
            object cacheValue = m_Cache.Get(p_Key);

            try
            {
                // A cached value equal to default(T) leaves the result at default, the same as a
                // missing key.
                if (!Equals(cacheValue, result))
                {
                    result = (T)cacheValue;
                }
            }
            catch (InvalidCastException)
            {
                // A stored value of another type is logged at Debug and default(T) is returned, so
                // callers cannot tell a type mismatch from a miss.
                s_Logger.Debug(string.Format("Unable to convert the cached value for the key '{0}' to the type '{1}'.", p_Key, typeof(T)));
            }
            
            return result;
        }

        /// <summary>Gets an element from the cache as a string object.</summary>
        /// <param name="p_Key">Cache key of the element to find.</param>
        /// <returns>The element.</returns>
        public string Get(string p_Key)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);

            return Get<string>(p_Key);
        }

        /// <summary>Gets an element from the cache or adds it if it's not there.</summary>
        /// <typeparam name="T">Type of the retrieved element.</typeparam>
        /// <param name="p_Key">Cache key of the element to retrieve.</param>
        /// <param name="p_Expiration">Expiration time of the element to retrieve (in case another thread invalidated the cache concurrently).</param>
        /// <param name="p_GetItemFunction">Delegate expected to be called to reconstruct the value (in case has been removed since it was obtained).</param>
        /// <returns>The element.</returns>
        public T GetOrAdd<T>(string p_Key, TimeSpan p_Expiration, Func<T> p_GetItemFunction)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);
            Precondition.NotNull(p_Expiration, () => p_Expiration);
            Precondition.NotNull(p_GetItemFunction, () => p_GetItemFunction);

            var result = Get<T>(p_Key);

            // Any cached value equal to default(T), such as null, 0 or false, counts as missing,
            // so the function runs and the value is stored again on each call.
            if (Equals(result, default(T)))
            {
                // Two threads missing the same key at once both call the function, and the later
                // Set wins.
                result = p_GetItemFunction.Invoke();
                // The expiration is absolute. A five-minute span set now expires five minutes from
                // now, however often the entry is read.
                if (result != null)
                {
                    m_Cache.Set(p_Key, result, DateTimeOffset.Now.Add(p_Expiration), null);
                }
            }

            return result;
        }

        public void Set(string p_Key, string p_Value, DateTimeOffset p_Expiration)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);
            // The underlying cache refuses null values, so they are rejected here with a
            // precondition error that names the parameter.
            Precondition.NotNull(p_Value, () => p_Value);

            m_Cache.Set(p_Key, p_Value, p_Expiration, null);
        }

        public void Set<T>(string p_Key, T p_Value, DateTimeOffset p_Expiration)
        {
            Precondition.NotEmpty(p_Key, () => p_Key);
            Precondition.NotNull(p_Value, () => p_Value);

            m_Cache.Set(p_Key, p_Value, p_Expiration, null);
        }
        #endregion
    }
}
