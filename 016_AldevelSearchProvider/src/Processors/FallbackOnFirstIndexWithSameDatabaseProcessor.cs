/*
 * Chooses a context index name for an indexable by finding the Aldevel search indexes that belong
 * to the database of the indexable's item and taking the first one. The indexable is wrapped
 * through the factory, the item's database name is passed to the index fetcher, and the first
 * index's name is returned. A missing wrapper, a missing item or an empty index list each yield
 * null. The parameterless constructor wires in the default fetcher and factory, while the other
 * constructor accepts substitutes checked for null.
 */
using System.Linq;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors
{
  public class FallbackOnFirstIndexWithSameDatabaseProcessor : FetchIndex
  {
    #region Attributes

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IIndexableWrapperFactory m_IndexableWrapperFactory;

    #endregion

    #region Constructor

    public FallbackOnFirstIndexWithSameDatabaseProcessor() : this(
      new AldevelIndexFetcher(),
      new IndexableWrapperFactory())
    {
    }

    public FallbackOnFirstIndexWithSameDatabaseProcessor(IAldevelIndexFetcher p_AldevelIndexFetcher, IIndexableWrapperFactory p_IndexableWrapperFactory)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_IndexableWrapperFactory, () => p_IndexableWrapperFactory);
      
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_IndexableWrapperFactory = p_IndexableWrapperFactory;
    }

    #endregion

    /// <summary>
    /// Args must be AldevelGetContextAldevelIndexArgs even though only the indexable is used.
    /// </summary>
    protected override string GetContextIndex(IIndexable p_Indexable, GetContextIndexArgs p_Args)
    {
      Precondition.InstanceOf<AldevelGetContextAldevelIndexArgs>(p_Args, () => p_Args);

      return GetAldevelContextIndexForIndexable(m_IndexableWrapperFactory.GetIndexableWrapper(p_Indexable));
    }

    #region Private member methods

    private string GetAldevelContextIndexForIndexable(IIndexableWrapper p_Indexable)
    {
      if (p_Indexable == null || p_Indexable.Item == null )
      {
        return null;
      }

      return GetAldevelContextIndexForDatabase(p_Indexable.Item.DatabaseName);
    }

    private string GetAldevelContextIndexForDatabase(string p_DatabaseName)
    {
      // Which index wins depends on the fetcher's enumeration order. For example, if two indexes
      // are returned for database "web", the one enumerated first is chosen. An empty sequence
      // gives null.
      IProviderIndex index = m_AldevelIndexFetcher.GetAldevelSearchIndexesForDatabase(p_DatabaseName).FirstOrDefault();
      
      if (index == null)
      {
        return null;
      }

      return index.Name;
    }

    #endregion
  }
}
