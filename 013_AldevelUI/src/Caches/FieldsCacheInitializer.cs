/*
 * Asks each index from the index fetcher to build its own field config cache when the cache
 * handler has no data source for that index's name. Initialize walks all indexes under a lock
 * shared by every instance, then sets a per-instance flag so later calls on the same object do
 * nothing.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Caches
{
  /// <summary>
  /// Fills the field config cache once per instance for every Aldevel search index that has no data
  /// source yet.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FieldsCacheInitializer : IFieldsCacheInitializer
  {
    public FieldsCacheInitializer()
      : this(new AldevelIndexFetcher())
    {
    }

    public FieldsCacheInitializer(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_IsInitialized = false;
    }

    public void Initialize(ICacheHandler<FieldConfig> p_CacheHandler)
    {
      Precondition.NotNull(p_CacheHandler, () => p_CacheHandler);

      // The lock is static, so calls on different instances are serialized too, while
      // m_IsInitialized only stops repeat calls on this instance.
      lock (s_CacheLock)
      {
        if (!m_IsInitialized)
        {
          IEnumerable<ISearchIndex> indexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes();
          foreach (ISearchIndex index in indexes)
          {
            // If any index throws, the flag stays false and the next call walks all indexes again.
            Initialize(p_CacheHandler, index);
          }

          m_IsInitialized = true;
        }
      }
    }

    private void Initialize(ICacheHandler<FieldConfig> p_CacheHandler, ISearchIndex p_SearchIndex)
    {
      bool isDataSourceSet = p_CacheHandler.IsDataSourceSet(p_SearchIndex.Name);

      // The lookup uses the index Name, and the cast throws InvalidCastException for an index that
      // does not implement IProviderIndex.
      if(!isDataSourceSet)
      {
        ((IProviderIndex)p_SearchIndex).InitializeCache();
      }
    }

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private bool m_IsInitialized;
    private static readonly object s_CacheLock = new object();
  }
}
