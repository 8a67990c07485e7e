using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;
using Sitecore.StringExtensions;

namespace Aldevel.SearchProvider.Utils
{
  /// <summary>
  /// Contains helpers methods for operations on Aldevel index.
  /// </summary>
  internal static class AldevelIndexUtilities
  {
    /// <summary>
    /// The error message appearing when no Aldevel index creation options specified in configuration database.
    /// </summary>
    public const string INDEX_NOT_FOUND_FOR_DATABASE_ERROR = "Aldevel search index not found for database";

    /// <summary>
    /// Gets the default <see cref="ISearchIndex"/> for the current context.
    /// </summary>
    /// <returns>The default Aldevel index used to determine the Aldevel credentials.</returns>
    internal static ISearchIndex GetDefaultAldevelIndex(ISitecoreContext p_SitecoreContext, IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      var dbName = p_SitecoreContext.GetCurrentDatabaseName();
      var indexes = p_AldevelIndexFetcher.GetAldevelSearchIndexesForDatabase(dbName);

      // Multiple indexes for the same database are allowed; the first one returned by the fetcher
      // is used, so the fetcher's order decides which credentials apply.
      if (!indexes.Any())
      {
        throw new AldevelSearchProviderException(
          "{0}: {1}.".FormatWith(INDEX_NOT_FOUND_FOR_DATABASE_ERROR, dbName));
      }

      // The "as" cast yields null instead of throwing when the first index is not an ISearchIndex.
      return indexes.First() as ISearchIndex;
    }
  }
}
