/*
 * Key-based memory cache: GetOrAdd takes a relative TimeSpan lifetime, while Set takes an absolute
 * DateTimeOffset expiry.
 */
using System;

namespace Aldevel.Framework.Caching
{
    public interface IMemoryCache
    {
        T Get<T>(string p_Key);
        T GetOrAdd<T>(string p_Key, TimeSpan p_Expiration, Func<T> p_GetItemFunction);
        void Set<T>(string p_Key, T p_Value, DateTimeOffset p_Expiration);
    }
}
