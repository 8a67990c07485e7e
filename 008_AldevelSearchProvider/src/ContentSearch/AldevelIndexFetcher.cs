using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Utils;

using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.ContentSearch
{
  /// <summary>
  /// Finds connector indexes among all ContentSearch indexes and picks the index for a given item.
  /// </summary>
  public class AldevelIndexFetcher : IAldevelIndexFetcher
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IContentSearchManager m_ContentSearchManager;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly IFetchAldevelIndexUtilities m_FetchAldevelIndexUtilities;

    /// <summary>
    /// The default constructor wires up the concrete dependencies; tests can pass substitutes to
    /// the other constructor.
    /// </summary>
    public AldevelIndexFetcher()
      : this(new ContentSearchManagerWrapper(), new PipelineRunnerHandler(new PipelineRunner()), new FetchAldevelIndexUtilities(new SitecoreContextWrapper()))
    {
    }

    public AldevelIndexFetcher(IContentSearchManager p_ContentSearchManager, IPipelineRunnerHandler p_PipelineRunnerHandler, IFetchAldevelIndexUtilities p_FetchAldevelIndexUtilities)
    {
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
      Precondition.NotNull(p_FetchAldevelIndexUtilities, () => p_FetchAldevelIndexUtilities);

      m_ContentSearchManager = p_ContentSearchManager;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
      m_FetchAldevelIndexUtilities = p_FetchAldevelIndexUtilities;
    }

    /// <summary>
    /// Gets the Aldevel search indexes.
    /// </summary>
    /// <returns>List of Aldevel search indexes.</returns>
    public IEnumerable<ISearchIndex> GetAldevelSearchIndexes()
    {
      // Lazy: the filter runs on each enumeration, so a caller that enumerates twice checks each
      // index twice.
      return m_ContentSearchManager.Indexes.Where(m_FetchAldevelIndexUtilities.IsAldevelSearchIndex);
    }

    /// <summary>
    /// Gets the index to update in a given context.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <returns>The index to update in a given context.</returns>
    public ISearchIndex GetAldevelSearchIndex(IIndexable p_Indexable)
    {
      AldevelGetContextAldevelIndexArgs args = new AldevelGetContextAldevelIndexArgs(p_Indexable);
      m_PipelineRunnerHandler.RunPipeline(args);
      // An empty result is logged as an error. Callers then get null, not an exception.
      if (string.IsNullOrEmpty(args.Result))
      {
        // The indexable may be null here because the pipeline arguments do not reject it.
        if(p_Indexable != null)
          s_Logger.Error("Unable to get Aldevel search index for item: {0}.", p_Indexable.Id);
        else
          s_Logger.Error("Unable to get Aldevel search index.");
      }

      if (string.IsNullOrEmpty(args.Result))
      {
        return null;
      }
      
      // The name comes from the pipeline and is not checked against IsAldevelSearchIndex, unlike
      // the lookup by name.
      return m_ContentSearchManager.GetIndex(args.Result);
    }

    /// <summary>
    /// Get the Aldevel search index given an item.
    /// </summary>
    /// <param name="p_Item"></param>
    /// <returns></returns>
    public ISearchIndex GetAldevelSearchIndex(IItem p_Item)
    {
      ISearchIndex searchIndex = null;

      // A null item gives null without running the pipeline or logging anything.
      if (p_Item != null)
      {
        searchIndex = GetAldevelSearchIndex(p_Item.ToIndexable());
      }
      return searchIndex;
    }

    /// <summary>
    /// Gets the Aldevel search index associated with the index name.
    /// </summary>
    /// <returns>The Aldevel search index associated with the index name.</returns>
    /// <param name="p_IndexName">The name of the index whose we want the associated ContentSearch Index.</param>
    public ISearchIndex GetAldevelSearchIndex(string p_IndexName)
    {
      // The name must not be empty. An index that exists but does not belong to the connector
      // gives null, just like an unknown name.
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      ISearchIndex providerIndex = m_ContentSearchManager.GetIndex(p_IndexName);

      if (providerIndex == null || !m_FetchAldevelIndexUtilities.IsAldevelSearchIndex(providerIndex))
      {
        return null;
      }

      return providerIndex;
    }

    /// <summary>
    /// Gets all the Aldevel provider indexes available in the ContentSeachManager, for a given database name.
    /// </summary>
    /// <param name="p_DatabaseName">Database targeted.</param>
    /// <returns>IEnumerable of AldevelProviderIndexes for the given database name.</returns>
    public IEnumerable<IProviderIndex> GetAldevelSearchIndexesForDatabase(string p_DatabaseName)
    {
      Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

      // The cast throws InvalidCastException if any connector index does not implement
      // IProviderIndex. Database names match without regard to case.
      return GetAldevelSearchIndexes().Cast<IProviderIndex>().Where(index => index.GetAssociatedDatabaseNames().Any( databaseName => databaseName.EqualsIgnoreCase(p_DatabaseName)));
    }

    /// <summary>
    /// Gets all the Aldevel provider indexes available in the ContentSearchManager, grouped by their Communication HashCode.
    /// </summary>
    /// <returns>IEnumerable of AldevelProviderIndexes, grouped by their Communication HashCode.</returns>
    public IEnumerable<IProviderIndex> GetDistinctIndexByCommunication()
    {
      IEnumerable<ISearchIndex> SearchIndexes = GetAldevelSearchIndexes();

      return GetDistinctIndexByCommunication(SearchIndexes);
    }

    /// <summary>
    /// Gets all the Aldevel provider indexes available in the list, grouped by their Communication HashCode.
    /// </summary>
    /// <returns>IEnumerable of AldevelProviderIndexes, grouped by their Communication HashCode.</returns>
    public IEnumerable<IProviderIndex> GetDistinctIndexByCommunication(IEnumerable<ISearchIndex> p_SearchIndexes)
    {
      // Keyed by communication hash code, so indexes that share a connection give only one entry.
      Dictionary<int, IProviderIndex> ReturnValue = new Dictionary<int, IProviderIndex>();

      foreach (ISearchIndex index in p_SearchIndexes)
      {
        IProviderIndex ProviderIndex = index as IProviderIndex;

        // Entries that are not provider indexes, or that have no communication, are skipped
        // quietly.
        if (ProviderIndex != null && ProviderIndex.IndexCommunication != null)
        {
          int IndexCommunicationHashCode = ProviderIndex.IndexCommunication.GetCommunicationHashCode();
          // The first index for each hash wins. For example, indexes A and B with hash 7 and C
          // with hash 9 give A and C.
          if (!ReturnValue.ContainsKey(IndexCommunicationHashCode))
          {
            ReturnValue[IndexCommunicationHashCode] = ProviderIndex;
          }
        }
      }

      // Result order follows the dictionary and is not guaranteed to match the input order.
      return ReturnValue.Values;
    }
  }
}
