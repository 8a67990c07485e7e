// Stand-in for the host's Sitecore.ContentSearch.IProviderOperationContext: an open batch of index operations, committed at the end.
using System;

namespace Sitecore.ContentSearch
{
    public interface IProviderOperationContext : IDisposable
    {
        ISearchIndex Index { get; }

        void Delete(IIndexableUniqueId id);

        void Delete(IIndexableId id);

        void Commit();

        void Optimize();
    }
}
