using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Aldevel.Framework.CNL
{    
    /// <summary>
    /// Time To Live class cache.
    /// Cache will hold items for a defined amount of time.
    /// Searching for an item will return the item if it exists in cache, but won't refresh its Time To Live value. Therefore, it will be removed when TTL expires and not when it has been last accessed.
    /// </summary>
    /// <typeparam name="TIdentifier">The identifier (or key) type</typeparam>
    /// <typeparam name="TElement">The object type</typeparam>
    public class TTLCache<TIdentifier, TElement> 
    {
        /// <summary>
        /// ObtainItemDelegate defition
        /// </summary>
        /// <param name="p_Key">The key identifier of the object to find</param>
        /// <remarks>Should throw en Exception if key not found</remarks>
        /// <returns>The object found</returns>
        public delegate TElement ObtainItemDelegate(TIdentifier p_Key);

        #region Fields & Properties

        /// <summary>
        /// Time to live is in seconds, so the default of 600 means ten minutes.
        /// </summary>
        private const int DEFAULT_TTL_SECONDS = 600;
        private readonly Dictionary<TIdentifier, DatedCacheItem<TElement>> m_InnerDictionary;
        private readonly ObtainItemDelegate m_ObtainItemDelegate;

        public int TimeToLive { get; private set; }

        /// <summary>
        /// Number of item whiting the cache
        /// </summary>
        public int Count
        {
            get { return m_InnerDictionary.Count; }
        }

        /// <summary>
        /// Gets item corresponding to the identifier, or set the item corresponding to the identifier
        /// </summary>
        /// <param name="p_Identifier">The identifier.</param>
        /// <returns></returns>
        public TElement this[TIdentifier p_Identifier]
        {
            get { return Get(p_Identifier); }
            set { Set(p_Identifier, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// TimeToLive is not validated. With 0 or a negative value, nearly every Get finds its
        /// entry older than the limit and calls the delegate again.
        /// </summary>
        public TTLCache(ObtainItemDelegate p_Delegate, int p_TimeToLive)
        {
            TimeToLive = p_TimeToLive;
            m_ObtainItemDelegate = p_Delegate;
            m_InnerDictionary = new Dictionary<TIdentifier, DatedCacheItem<TElement>>();
        }

        public TTLCache(ObtainItemDelegate p_Delegate ) : this (p_Delegate, DEFAULT_TTL_SECONDS)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///errase all content of the cache
        /// </summary>
        public void Clear()
        {
            m_InnerDictionary.Clear();
        }

        /// <summary>
        /// Get the object with the specified key using delegate (ObtainItemDelegate should be defined)
        /// </summary>
        /// <param name="p_Key">The key to search</param>
        /// <returns>The item found</returns>
        public TElement Get(TIdentifier p_Key)
        {
            return Get(p_Key, false);
        }

        /// <summary>
        /// Get the object with the specified key using delegate (ObtainItemDelegate should be defined)
        /// </summary>
        /// <param name="p_Key">The key to search</param>
        /// <param name="p_IgnoreNotFoundItem">When true, no entry is added to the cache is the item is not found. When false, add an entry set to default for the missing item</param>
        /// <returns>
        /// The item found
        /// </returns>
        /// If the item is null and p_IgnoreNotFoundItem is set to false, then a entry will be added to the cache and an object.Equals(TElement) will return true the next time we try to obtain the item. In the other case, if p_IgnoreNotFoundItem is to true, no entry is added to the cache is the item is not found and therefore we can't know if the item is missing 
        public TElement Get(TIdentifier p_Key, bool p_IgnoreNotFoundItem)
        {
            DatedCacheItem<TElement> item;
            // The delegate runs inside this lock, so a slow loader blocks every other Get, Set and
            // sweep on this cache until it returns.
            lock (m_InnerDictionary)
            {
                if (!m_InnerDictionary.TryGetValue(p_Key, out item))
                {
                    item = ObtainItemAndAddIfFound(p_Key, p_IgnoreNotFoundItem);
                }
                else if ((DateTime.Now - item.LastAccessed).TotalSeconds > TimeToLive)
                {
                    // Age is read from LastAccessed, which Get never updates, so reads do not
                    // extend an entry's life. The test is strictly greater than: with TTL 600, an
                    // entry aged exactly 600 seconds is still returned and one aged 601 seconds is
                    // reloaded.
                    m_InnerDictionary.Remove(p_Key); 
                    item = ObtainItemAndAddIfFound(p_Key, p_IgnoreNotFoundItem);
                }
            }

            // Every Get, hit or miss, starts a background sweep of expired entries. The sweep
            // takes the same lock, so it waits while another Get or Set holds it.
            new Task(ClearOldItems).Start();

            // Item is null only when the delegate returned default(TElement) and
            // p_IgnoreNotFoundItem was true.
            if (item == null)
            {
                return default(TElement);
            }

            return item.Element;
        }

        /// <summary>
        /// Add a new entry to the cache
        /// </summary>
        /// <param name="p_Key">The key</param>
        /// <param name="p_Value">The value</param>
        public void Set(TIdentifier p_Key, TElement p_Value)
        {
            lock (m_InnerDictionary)
            {
                // Replaces any existing entry for the key with a new dated item, so its age starts
                // again.
                m_InnerDictionary[p_Key] = new DatedCacheItem<TElement>(p_Value);
            }
        }

        /// <summary>
        /// Clear all old entries, thread safe
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ClearOldItems()
        {
            lock (m_InnerDictionary)
            {
                // Walks by index instead of foreach so entries can be removed without changing a
                // dictionary during its own enumeration. Each ElementAt call walks the dictionary
                // from the start.
                for (int i = m_InnerDictionary.Count - 1; i >= 0; i--)
                {
                    var item = m_InnerDictionary.ElementAt(i);
                    if ((DateTime.Now - item.Value.LastAccessed).TotalSeconds > TimeToLive)
                    {
                        m_InnerDictionary.Remove(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Call the delegate to obtain the item and set it if found
        /// </summary>
        /// <param name="p_Key">The index key to find</param>
        /// <param name="p_IgnoreNotFoundItem">If set to <c>true</c> ignore item and don't add into dictionnary if not found.</param>
        /// <returns></returns>
        private DatedCacheItem<TElement> ObtainItemAndAddIfFound(TIdentifier p_Key, bool p_IgnoreNotFoundItem)
        {
            // An exception from the delegate leaves Get without caching anything; the lock
            // statement still releases the lock.
            TElement element = m_ObtainItemDelegate(p_Key);
            DatedCacheItem<TElement> item = null;
            // A default result is cached unless p_IgnoreNotFoundItem is true. A missing key cached
            // this way is then answered with default until it expires, without calling the
            // delegate.
            if (!Equals(element, default(TElement)) || !p_IgnoreNotFoundItem)
            {
                item = new DatedCacheItem<TElement>(element);
                m_InnerDictionary[p_Key] = item;
            }
            return item;
        }
        #endregion
    }
}
