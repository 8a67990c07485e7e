/*
 * Adds entries in bulk under a data source name, filters them by key and entry, and tells whether
 * a data source is set.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Caching
{
    public interface ICacheHandler<T>
    {
        void Add(IEnumerable<T> p_Entries, string p_DataSourceName);

        IEnumerable<T> Get(Func<string, T, bool> p_Filter);
        bool IsDataSourceSet(string p_DataSourceName);
    }
}
