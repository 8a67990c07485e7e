/*
 * Resolves an index name to that index's names builder through the injected fetcher, and rejects
 * names whose index is not an IProviderIndex.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Sitecore.ContentSearch;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.SearchProvider
{
  public class IndexNamesBuilderFactory : IIndexNamesBuilderFactory
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    public IndexNamesBuilderFactory() : this(new AldevelIndexFetcher())
    {
    }

    internal IndexNamesBuilderFactory(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    public IIndexNamesBuilder GetIndexNamesBuilder(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);
      // A fetcher returning null and an index of another type both fail this cast and end in the
      // exception below.
      var lAldevelIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName) as IProviderIndex;
      if (lAldevelIndex == null)
      {
        throw new AldevelSearchProviderException($"The provided index '{p_IndexName}' is not a Aldevel index.");
      }

      return lAldevelIndex.IndexNamesBuilder;
    }
  }
}
