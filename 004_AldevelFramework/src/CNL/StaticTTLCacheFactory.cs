/*
 * Hands out one TTLCache per closed generic type, held in a static field shared by every factory
 * instance and created on first request under a lock.
 */
using System;

namespace Aldevel.Framework.CNL
{
	public class StaticTTLCacheFactory<TIdentifier, TElement> : IStaticTTLCacheFactory<TIdentifier, TElement>
	{
		#region Fields 
		private static TTLCache<TIdentifier, TElement> s_SourcesCache;
		private static readonly Object s_Lock = new Object();
		#endregion 

		#region IStaticTTLCacheFactory<TIdentifier,TElement> Members 
		public TTLCache<TIdentifier, TElement> GetCache(TTLCache<TIdentifier, TElement>.ObtainItemDelegate p_ObtainItemDelete)
		{
			if (s_SourcesCache == null)
			{
				SafelySetStaticSourceCache(p_ObtainItemDelete);
			}
			return s_SourcesCache; 
		} 
		#endregion 

		private static void SafelySetStaticSourceCache(TTLCache<TIdentifier, TElement>.ObtainItemDelegate p_ObtainItemDelete) 
		{ 
			lock (s_Lock)
			{
				// Rechecked inside the lock so threads that both saw null create one cache;
				// delegates passed on later calls are ignored.
				if (s_SourcesCache == null)
				{
					s_SourcesCache = new TTLCache<TIdentifier, TElement>(p_ObtainItemDelete);
				}
			}
		}
	}
}
