// Stand-in for the host's Sitecore.ContentSearch.IProviderOperationContext: an open batch of index operations, committed at the end.
using System;

namespace Sitecore.ContentSearch
{
    public interface IProviderOperationContext : IDisposable
    {
        ISearchIndex Index { get; }

        void Commit();

        void Optimize();
    }
}
