/*
 * Declares helpers that give an indexable's index configuration or names builder, and map a
 * database's index configurations to lists of source hashes.
 */
using System.Collections.Generic;
using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.ContentSearch
{
  public interface IAldevelIndexFetcherUtilities
  {
    AldevelIndexConfiguration GetIndexConfigurationForIndexable(IIndexable p_Indexable);
    IIndexNamesBuilder GetIndexNamesBuilderForIndexable(IIndexable p_Indexable);
    Dictionary<AldevelIndexConfiguration, IList<string>> GetSourceHashesByIndexConfigurationForDatabase(string p_DatabaseName);
  }
}
