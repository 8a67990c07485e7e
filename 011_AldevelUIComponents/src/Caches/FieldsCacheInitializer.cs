using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Components.Caches
{
  /// <inheritdoc />
  public class FieldsCacheInitializer : IFieldsCacheInitializer
  {
    /// <summary>
    /// The lock is static but the flag is per instance, so each instance runs the loop once while
    /// all instances are serialized against each other.
    /// </summary>
    private static readonly object s_CacheLock = new object();
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private bool m_IsInitialized;

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldsCacheInitializer" /> class.
    /// </summary>
    public FieldsCacheInitializer() : this(new AldevelIndexFetcher())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldsCacheInitializer" /> class.
    /// </summary>
    /// <param name="p_AldevelIndexFetcher">The aldevel index fetcher.</param>
    public FieldsCacheInitializer(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_IsInitialized = false;
    }

    /// <summary>
    /// Initializes the cache handler.
    /// </summary>
    /// <param name="p_CacheHandler">The cache handler to initialize.</param>
    public void Initialize(ICacheHandler<FieldConfig> p_CacheHandler)
    {
      Precondition.NotNull(p_CacheHandler, () => p_CacheHandler);

      lock (s_CacheLock)
      {
        // Set only after every index is processed; if one throws, the flag stays false and the
        // next call retries all indexes.
        if (!m_IsInitialized)
        {
          foreach (var aldevelSearchIndex in m_AldevelIndexFetcher.GetAldevelSearchIndexes())
          {
            Initialize(p_CacheHandler, aldevelSearchIndex);
          }

          m_IsInitialized = true;
        }
      }
    }

    private void Initialize(ICacheHandler<FieldConfig> p_CacheHandler, ISearchIndex p_SearchIndex)
    {
      // Indexes whose data source is already set in the handler are skipped; the cast throws
      // InvalidCastException for an index that is not an IProviderIndex.
      if (!p_CacheHandler.IsDataSourceSet(p_SearchIndex.Name))
      {
        ((IProviderIndex)p_SearchIndex).InitializeCache();
      }
    }
  }
}
