/*
 * Fills a cache object, looked up by configuration node name, with field configurations, answers
 * filtered lookups and tells whether a data source was loaded. Every public call fetches the cache
 * again through the factory first, so it works on whatever object the factory returns at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Aldevel.Framework.Databases;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.Framework.Caching
{
    public class FieldsCacheHandler : ICacheHandler<FieldConfig>
    {
        #region Constants

        public const string FIELDS_CACHE_NODE = "aldevel/caches/fieldsCache";

        #endregion


        #region Fields & Properties

        private readonly ISitecoreFactory m_SitecoreFactory;
        private ICache<FieldConfig> m_Cache;

        #endregion


        #region Constructor

        public FieldsCacheHandler() : this(new SitecoreFactoryWrapper())
        {
        }

        public FieldsCacheHandler(ISitecoreFactory p_SitecoreFactory)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

            m_SitecoreFactory = p_SitecoreFactory;
        }

        #endregion


        #region Implementation of ICacheHandler

        public void Add(IEnumerable<FieldConfig> p_Entries, string p_DataSourceName)
        {
            Precondition.NotNull(p_Entries, () => p_Entries);
            // Null throws ArgumentNullException and an empty name throws ArgumentException, both
            // before any entry is added.
            Precondition.NotEmpty(p_DataSourceName, () => p_DataSourceName);

            EnsureCacheExists();

            foreach (FieldConfig field in p_Entries)
            {
                // Keyed by SitecoreFieldName, so of two entries with the same name only the last
                // is kept.
                m_Cache.Add(field.SitecoreFieldName, field);
            }
            // Marked only after every entry was added; an exception in the loop leaves the source
            // unmarked.
            m_Cache.SetDataSourceAsLoaded(p_DataSourceName);
        }

        public IEnumerable<FieldConfig> Get(Func<string, FieldConfig, bool> p_Filter)
        {
            EnsureCacheExists();

            return m_Cache.Get(p_Filter);
        }

        public bool IsDataSourceSet(string p_DataSourceName)
        {
            Precondition.NotEmpty(p_DataSourceName, () => p_DataSourceName);
            EnsureCacheExists();

            return m_Cache.DataSources.Contains(p_DataSourceName);
        }

        #endregion


        #region Methods

        private void EnsureCacheExists()
        {
            // Reassigned on every call; an object that is not an ICache<FieldConfig> makes the as
            // cast give null.
            m_Cache = m_SitecoreFactory.CreateObject(FIELDS_CACHE_NODE) as ICache<FieldConfig>;
        }

        #endregion
    }
}
