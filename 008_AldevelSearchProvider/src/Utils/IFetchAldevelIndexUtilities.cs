/*
 * Helpers that resolve an index name and test whether an index is an Aldevel search index.
 */
using System;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.Utils
{
  public interface IFetchAldevelIndexUtilities
  {
    /// <summary>
    /// Receives the indexable and args along with a delegate over those same two inputs that also
    /// yields an index name.
    /// </summary>
    String GetIndexName(IIndexable p_Indexable, GetContextIndexArgs p_Args,
      Func<IIndexable, GetContextIndexArgs, String> p_GetContextIndexNameDelegate);

    bool IsAldevelSearchIndex(ISearchIndex p_Index);
  }
}
