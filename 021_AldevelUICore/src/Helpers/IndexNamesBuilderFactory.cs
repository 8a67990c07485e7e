/*
 * Resolves an index name to its names builder by fetching the index through the injected fetcher
 * and requiring it to be a provider index. The fetcher is checked for null once at construction,
 * and each lookup rejects an empty name before fetching.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
  [Obsolete("Use \"Aldevel.SearchProviderBase.IndexNamesBuilderFactory\" instead.")]
  public class IndexNamesBuilderFactory : IIndexNamesBuilderFactory
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    public IndexNamesBuilderFactory(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    public Framework.Configuration.IIndexNamesBuilder GetIndexNamesBuilder(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      // The as-cast yields null both when the fetcher returns null and when it returns an index of
      // another type, so both cases reach the throw below.
      var aldevelIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName) as IProviderIndex;
      if (aldevelIndex == null)
      {
        throw new Framework.Exceptions.AldevelSearchProviderException(string.Format("The provided index '{0}' is not a Aldevel index.", p_IndexName));
      }

      return aldevelIndex.IndexNamesBuilder;
    }
  }
}
