using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using IndexNotFoundException = Aldevel.Framework.Exceptions.IndexNotFoundException;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UI.Core.Exceptions;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
  /// <summary>
  /// Allow to fetch different configuration setting for a specific aldevel index.
  /// </summary>
  /// <seealso cref="IIndexConfigurationFetcher" />
  public class IndexConfigurationFetcher : IIndexConfigurationFetcher
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    public IndexConfigurationFetcher(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      this.m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    /// <summary>
    /// Gets the query configuration.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <returns>
    /// The configuration.
    /// </returns>
    public IQueryConfiguration GetQueryConfiguration(IIndexable p_Indexable)
    {
      // Both overloads share one rule: a missing index and an index without a Aldevel
      // configuration each throw a distinct exception, so callers never get null for these two
      // cases.
      Precondition.NotNull(p_Indexable, () => p_Indexable);

      ISearchIndex searchIndex = this.m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);
      if (searchIndex == null)
      {
        // The message carries the indexable's id, as no index name is known here.
        throw new IndexNotFoundException(string.Format("The provided index for the indexable '{0}' was not found.", p_Indexable.Id));
      }

      AldevelIndexConfiguration indexConfiguration = searchIndex.Configuration as AldevelIndexConfiguration;
      if (indexConfiguration == null)
      {
        throw new ExpectedAldevelIndexConfigurationException(string.Format("The provided index for the indexable '{0}' is not a valid Aldevel index.", p_Indexable.Id), searchIndex);
      }

      return indexConfiguration.QueryConfiguration;
    }

    /// <summary>
    /// Gets the query configuration.
    /// </summary>
    /// <param name="p_IndexName">Name of the index.</param>
    /// <returns>
    /// The configuration.
    /// </returns>
    public IQueryConfiguration GetQueryConfiguration(string p_IndexName)
    {
      // Unlike the indexable overload, an empty name is rejected, not only a null one.
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      ISearchIndex searchIndex = this.m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);
      if (searchIndex == null)
      {
        throw new IndexNotFoundException(string.Format("The provided index '{0}' was not found.", p_IndexName));
      }

      AldevelIndexConfiguration indexConfiguration = searchIndex.Configuration as AldevelIndexConfiguration;
      if (indexConfiguration == null)
      {
        throw new ExpectedAldevelIndexConfigurationException(string.Format("The provided index name '{0}' is not a valid Aldevel index.", p_IndexName), searchIndex);
      }

      return indexConfiguration.QueryConfiguration;
    }
  }
}
