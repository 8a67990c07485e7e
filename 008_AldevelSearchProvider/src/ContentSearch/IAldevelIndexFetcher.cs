/*
 * Declares ways to get search indexes: all of them; one by indexable, item or name; the provider
 * indexes of a database; and provider indexes made distinct by communication, optionally taken
 * from given search indexes.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.ContentSearch
{
  public interface IAldevelIndexFetcher
  {
    IEnumerable<ISearchIndex> GetAldevelSearchIndexes();
    ISearchIndex GetAldevelSearchIndex(IIndexable p_Indexable);
    ISearchIndex GetAldevelSearchIndex(IItem p_Item);
    ISearchIndex GetAldevelSearchIndex(string p_IndexName);
    IEnumerable<IProviderIndex> GetAldevelSearchIndexesForDatabase(string p_DatabaseName);
    IEnumerable<IProviderIndex> GetDistinctIndexByCommunication();
    IEnumerable<IProviderIndex> GetDistinctIndexByCommunication(IEnumerable<ISearchIndex> p_SearchIndexes);
  }
}
