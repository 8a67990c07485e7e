// Stand-in for the host's Sitecore.ContentSearch.IProviderCrawler: walks a part of the content and hands each indexable to the index operations.
using System.Threading;

namespace Sitecore.ContentSearch
{
    public interface IProviderCrawler
    {
        void Initialize(ISearchIndex index);

        bool HasItemsToIndex();

        bool IsExcludedFromIndex(IIndexable indexable);

        void RebuildFromRoot(IProviderUpdateContext context, IndexingOptions indexingOptions);

        void RebuildFromRoot(IProviderUpdateContext context, IndexingOptions indexingOptions, CancellationToken cancellationToken);

        void RefreshFromRoot(IProviderUpdateContext context, IIndexable indexableStartingPoint, IndexingOptions indexingOptions);

        void RefreshFromRoot(IProviderUpdateContext context, IIndexable indexableStartingPoint, IndexingOptions indexingOptions, CancellationToken cancellationToken);

        void Update(IProviderUpdateContext context, IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions);

        void Delete(IProviderUpdateContext context, IIndexableId indexableId, IndexingOptions indexingOptions);

        void Delete(IProviderUpdateContext context, IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions);
    }
}
