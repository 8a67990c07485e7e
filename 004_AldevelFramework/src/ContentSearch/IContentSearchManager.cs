/*
 * Looks up Sitecore search indexes by name or by indexable item, lists all indexes, and tests
 * whether a named index exists.
 */
using System.Collections.Generic;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.ContentSearch
{
    public interface IContentSearchManager
    {
        IEnumerable<ISearchIndex> Indexes { get; }
        ISearchIndex GetIndex(IIndexable p_Indexable);
        ISearchIndex GetIndex(string p_IndexName);
        bool IndexExists(string p_IndexName);
    }
}
