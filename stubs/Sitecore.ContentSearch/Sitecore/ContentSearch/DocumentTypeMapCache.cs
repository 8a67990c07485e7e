// Stand-in for the host's Sitecore.ContentSearch.DocumentTypeMapCache: the type maps of an index's result types.
using System;
using System.Collections.Concurrent;

namespace Sitecore.ContentSearch
{
    public class DocumentTypeMapCache
    {
        private readonly ConcurrentDictionary<Type, DocumentTypeMapInfo> maps = new ConcurrentDictionary<Type, DocumentTypeMapInfo>();

        public DocumentTypeMapCache(ISearchIndex index)
        {
            Index = index;
        }

        public ISearchIndex Index { get; }

        public DocumentTypeMapInfo GetOrAdd(Type type, Func<Type, DocumentTypeMapInfo> create) => maps.GetOrAdd(type, create);
    }
}
