/*
 * Keyed cache that is read through a predicate on key and entry, with named data sources that can
 * be marked as loaded.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Caching
{
    public interface ICache<T>
    {
        IEnumerable<string> DataSources { get; }

        void Add(string p_Key, T p_Entry);
        IEnumerable<T> Get(Func<string, T, bool> p_Filter);
        void SetDataSourceAsLoaded(string p_DataSourceName);
    }
}
