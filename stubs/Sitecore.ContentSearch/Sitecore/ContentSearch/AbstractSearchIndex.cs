// Stand-in for the host's Sitecore.ContentSearch.AbstractSearchIndex: the base of an index provider. It holds the crawlers and
// strategies the index configuration adds (hint="list:AddCrawler", "list:AddStrategy") and routes the host's calls to the provider.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sitecore.ContentSearch.Abstractions;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.ContentSearch.Maintenance.Strategies;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.Sharding;

namespace Sitecore.ContentSearch
{
    public abstract class AbstractSearchIndex : ISearchIndex
    {
        protected bool initialized;

        protected AbstractSearchIndex(string group)
        {
            Group = group;
        }

        public string Group { get; }

        public IList<IProviderCrawler> Crawlers { get; } = new List<IProviderCrawler>();

        public IList<IIndexUpdateStrategy> Strategies { get; } = new List<IIndexUpdateStrategy>();

        public IObjectLocator Locator => ContentSearchManager.Locator;

        public abstract string Name { get; }

        public abstract ProviderIndexConfiguration Configuration { get; set; }

        public abstract AbstractFieldNameTranslator FieldNameTranslator { get; set; }

        public abstract IIndexPropertyStore PropertyStore { get; set; }

        public abstract ISearchIndexSummary Summary { get; }

        public abstract ISearchIndexSchema Schema { get; }

        public abstract IIndexOperations Operations { get; }

        public virtual bool EnableItemLanguageFallback { get; set; }

        public virtual bool EnableFieldLanguageFallback { get; set; }

        public virtual bool IsSharded => false;

        public virtual IShardingStrategy ShardingStrategy { get; set; }

        public virtual IShardFactory ShardFactory => null;

        public virtual IEnumerable<Shard> Shards => Enumerable.Empty<Shard>();

        public virtual void AddCrawler(IProviderCrawler crawler)
        {
            Crawlers.Add(crawler);
        }

        public virtual void AddStrategy(IIndexUpdateStrategy strategy)
        {
            strategy.Initialize(this);
            Strategies.Add(strategy);
        }

        public abstract void Initialize();

        public abstract IProviderUpdateContext CreateUpdateContext();

        public abstract IProviderDeleteContext CreateDeleteContext();

        public abstract IProviderSearchContext CreateSearchContext(SearchSecurityOptions options = SearchSecurityOptions.EnableSecurityCheck);

        public virtual void Rebuild()
        {
            Rebuild(IndexingOptions.Default);
        }

        public virtual void Rebuild(IndexingOptions indexingOptions)
        {
            PerformRebuild(indexingOptions, CancellationToken.None);
        }

        public virtual void Refresh(IIndexable indexableStartingPoint)
        {
            Refresh(indexableStartingPoint, IndexingOptions.Default);
        }

        public virtual void Refresh(IIndexable indexableStartingPoint, IndexingOptions indexingOptions)
        {
            PerformRefresh(indexableStartingPoint, indexingOptions, CancellationToken.None);
        }

        public abstract void Reset();

        public abstract void Update(IIndexableUniqueId indexableUniqueId);

        public abstract void Update(IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions);

        public abstract void Update(IEnumerable<IIndexableUniqueId> indexableUniqueIds);

        public abstract void Update(IEnumerable<IIndexableUniqueId> indexableUniqueIds, IndexingOptions indexingOptions);

        public abstract void Update(IEnumerable<IndexableInfo> indexableInfo);

        public abstract void Delete(IIndexableId indexableId);

        public abstract void Delete(IIndexableId indexableId, IndexingOptions indexingOptions);

        public abstract void Delete(IIndexableUniqueId indexableUniqueId);

        public abstract void Delete(IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions);

        protected abstract void PerformRebuild(IndexingOptions indexingOptions, CancellationToken cancellationToken);

        protected abstract void PerformRefresh(IIndexable indexableStartingPoint, IndexingOptions indexingOptions, CancellationToken cancellationToken);

        /// <summary>Indexing starts unless the index is paused.</summary>
        protected virtual bool ShouldStartIndexing(IndexingOptions indexingOptions)
        {
            return !IndexCustodian.IsIndexingPaused(this);
        }

        /// <summary>Tells each part of the configuration that serves this index which index it is.</summary>
        protected void InitializeSearchIndexInitializables(params object[] parts)
        {
            foreach (object part in parts.SelectMany(part => part is System.Collections.IEnumerable list && !(part is string) ? list.Cast<object>() : new[] { part }))
            {
                (part as ISearchIndexInitializable)?.Initialize(this);
                (part as IProviderCrawler)?.Initialize(this);
            }
        }
    }
}
