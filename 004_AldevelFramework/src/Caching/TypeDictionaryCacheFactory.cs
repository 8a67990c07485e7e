/*
 * Hands out one dictionary per factory instance, created on the first CreateCache call and
 * returned again later, with trace and debug logging.
 */
using System.Collections.Generic;
using System.Reflection;

using Aldevel.Framework.Log;

namespace Aldevel.Framework.Caching
{
    public class TypeDictionaryCacheFactory<TKey, TValue> : IDictionaryCacheFactory<TKey, TValue>
    {
        #region Constants & Fields

        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null until the first CreateCache call.
        /// </summary>
        private IDictionary<TKey, TValue> m_TypeCache;

        #endregion


        #region Constructors

        public TypeDictionaryCacheFactory()
        {
            m_Logger.TraceEntering("TypeDictionaryCacheFactory");

            m_Logger.TraceExiting("TypeDictionaryCacheFactory");
        }   

        #endregion


        #region Methods

        public IDictionary<TKey, TValue> CreateCache()
        {
            m_Logger.TraceEntering("CreateCache");

            m_Logger.Debug("Creates cache with format IDictionary<{0}, {1}>", typeof(TKey), typeof(TValue));

            m_Logger.TraceExiting("CreateCache");

            // Later calls return the same dictionary, so its contents are shared by every caller
            // of this factory instance.
            return m_TypeCache ?? (m_TypeCache = new Dictionary<TKey, TValue>());
        }

        #endregion
    }
}
