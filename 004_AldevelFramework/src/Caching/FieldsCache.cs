/*
 * Keeps field configurations in static storage keyed by name, so every instance reads and writes
 * the same entries, and records the names of data sources that have been loaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.Fields.Config;

namespace Aldevel.Framework.Caching
{
    public class FieldsCache : ICache<FieldConfig>
    {
        #region Static

        /// <summary>
        /// Shared by all instances; Add with an existing key replaces the earlier entry.
        /// </summary>
        private static readonly ConcurrentDictionary<string, FieldConfig> s_Cache = new ConcurrentDictionary<string, FieldConfig>();
        private static readonly IList<string> s_LoadedSources = new List<string>();

        #endregion

        #region Implementation of ICache

        public IEnumerable<string> DataSources
        {
            get { return s_LoadedSources; }
        }

        public void Add(string p_Key, FieldConfig p_Entry)
        {
            s_Cache[p_Key] = p_Entry;
        }

        public IEnumerable<FieldConfig> Get(Func<string, FieldConfig, bool> p_Filter)
        {
            // Lazy: the filter runs only when the result is enumerated, over the entries present
            // then.
            return s_Cache.Where(entry => p_Filter(entry.Key, entry.Value))
                          .Select(entry => entry.Value);
        }

        public void SetDataSourceAsLoaded(string p_DataSourceName)
        {
            // A name added twice is listed twice in DataSources.
            s_LoadedSources.Add(p_DataSourceName);
        }

        #endregion
    }
}
