using System;
using System.Collections;
using System.Collections.Generic;

namespace Aldevel.Framework.CNL
{
	public class LazyCache<TKey, TItem> : IDisposable
	{
		#region Delegates
		public delegate TItem ObtainItemDelegate(TKey p_Key);
		#endregion

		private readonly Dictionary<TKey, TItem> m_InnerDict = new Dictionary<TKey, TItem>();
		private readonly ObtainItemDelegate m_ObtainItemDelegate;

		public TItem this[TKey p_Key]
		{
			get
			{
				TItem cacheItem;
				// The delegate runs inside this lock, so a slow load blocks every other lookup
				// until it returns. If the delegate throws, nothing is stored and the next call
				// tries again.
				lock (m_InnerDict)
				{
					if(!(m_InnerDict.TryGetValue(p_Key, out cacheItem)))
					{
						cacheItem = m_ObtainItemDelegate(p_Key);
						// Whatever the delegate returns is cached, including null, and the
						// delegate is not called again for that key.
						m_InnerDict.Add(p_Key, cacheItem);
					}
				}
				return cacheItem;
			}
		}

		/// <summary>
		/// Creates a cache that obtains missing items with the given delegate.
		/// </summary>
		/// <param name="p_ObtainItemDelegate">The method taking a key as parameter and returning the item to cache for it.</param>
		public LazyCache(ObtainItemDelegate p_ObtainItemDelegate)
		{
			m_ObtainItemDelegate = p_ObtainItemDelegate;
			m_InnerDict = new Dictionary<TKey, TItem>();
		}

		/// <summary>
		/// Creates a cache that obtains missing items with the given delegate and compares keys with the given comparer.
		/// </summary>
		/// <param name="p_ObtainItemDelegate">The method taking a key as parameter and returning the item to cache for it.</param>
		/// <param name="p_KeyEqualityComparer">IEqualityComparer&lt;TKey&gt; used to compare keys.</param>
		public LazyCache(ObtainItemDelegate p_ObtainItemDelegate, IEqualityComparer<TKey> p_KeyEqualityComparer)
		{
			m_ObtainItemDelegate = p_ObtainItemDelegate;
			// A null comparer makes Dictionary use the default comparer for TKey.
			m_InnerDict = new Dictionary<TKey, TItem>(p_KeyEqualityComparer);
		}

		#region IDisposable Members
		public void Dispose()
		{
			Clear();
		}
		#endregion

		/// <summary>
		/// Preferable way to access cache elements.  Note that if the ObtainItemDelegate is not implemented at construction of the cache, a runtime error will be thrown.
		/// </summary>
		/// <param name="p_Key"></param>
		/// <returns></returns>
		public TItem Get(TKey p_Key)
		{
			return this[p_Key];
		}

		public void Clear()
		{
			lock (m_InnerDict)
			{
				// Cached items that implement IDisposable are disposed here, including any still
				// held by callers.
				foreach (TItem item in m_InnerDict.Values)
				{
					var disposable = item as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				m_InnerDict.Clear();
			}
		}
	}
}
