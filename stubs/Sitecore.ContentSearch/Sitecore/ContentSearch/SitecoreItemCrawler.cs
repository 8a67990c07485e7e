// Stand-in for the host's Sitecore.ContentSearch.SitecoreItemCrawler: crawls the items under a root of a stand-in database, each version of
// each language, past the inbound filter pipeline, into the index operations of the index it belongs to.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch
{
    public class SitecoreItemCrawler : IProviderCrawler
    {
        public string Database { get; set; }

        public string Root { get; set; }

        public ISearchIndex Index { get; private set; }

        public void Initialize(ISearchIndex index)
        {
            Index = index;
        }

        public bool HasItemsToIndex()
        {
            return RootItem() != null;
        }

        public bool IsExcludedFromIndex(IIndexable indexable)
        {
            Item item = (indexable as SitecoreIndexableItem)?.Item;
            Item root = RootItem();
            if (item == null || root == null || item.Database.Name != Database || !item.Paths.FullPath.StartsWith(root.Paths.FullPath, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            var args = new InboundIndexFilterArgs(indexable);
            CorePipeline.Run("indexing.filterIndex.inbound", args, false);
            return args.IsExcluded;
        }

        public void RebuildFromRoot(IProviderUpdateContext context, IndexingOptions indexingOptions)
        {
            RebuildFromRoot(context, indexingOptions, CancellationToken.None);
        }

        public void RebuildFromRoot(IProviderUpdateContext context, IndexingOptions indexingOptions, CancellationToken cancellationToken)
        {
            Crawl(context, RootItem(), cancellationToken, (indexable, index) => index.Operations.Add(indexable, context, index.Configuration));
        }

        public void RefreshFromRoot(IProviderUpdateContext context, IIndexable indexableStartingPoint, IndexingOptions indexingOptions)
        {
            RefreshFromRoot(context, indexableStartingPoint, indexingOptions, CancellationToken.None);
        }

        public void RefreshFromRoot(IProviderUpdateContext context, IIndexable indexableStartingPoint, IndexingOptions indexingOptions, CancellationToken cancellationToken)
        {
            Item start = (indexableStartingPoint as SitecoreIndexableItem)?.Item ?? RootItem();
            Crawl(context, start, cancellationToken, (indexable, index) => index.Operations.Update(indexable, context, index.Configuration));
        }

        /// <summary>An item that still exists is updated in each of its versions; one that is gone is deleted.</summary>
        public void Update(IProviderUpdateContext context, IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions)
        {
            var uri = indexableUniqueId?.Value as ItemUri;
            Database database = FindDatabase();
            if (uri == null || database == null || uri.DatabaseName != Database)
            {
                return;
            }
            Item item = database.GetItem(uri.ItemID, uri.Language);
            var index = (AbstractSearchIndex) Index;
            if (item == null)
            {
                index.Operations.Delete(indexableUniqueId, context);
                return;
            }
            foreach (SitecoreIndexableItem indexable in Versions(item).Where(indexable => !IsExcludedFromIndex(indexable)))
            {
                index.Operations.Update(indexable, context, index.Configuration);
            }
        }

        public void Delete(IProviderUpdateContext context, IIndexableId indexableId, IndexingOptions indexingOptions)
        {
            ((AbstractSearchIndex) Index).Operations.Delete(indexableId, context);
        }

        public void Delete(IProviderUpdateContext context, IIndexableUniqueId indexableUniqueId, IndexingOptions indexingOptions)
        {
            ((AbstractSearchIndex) Index).Operations.Delete(indexableUniqueId, context);
        }

        private Item RootItem()
        {
            return FindDatabase()?.GetItem(Root ?? "/sitecore");
        }

        private Database FindDatabase()
        {
            return Database != null && Sitecore.Data.Database.GetDatabaseNames().Contains(Database) ? Sitecore.Data.Database.GetDatabase(Database) : null;
        }

        private void Crawl(IProviderUpdateContext context, Item start, CancellationToken cancellationToken, System.Action<SitecoreIndexableItem, AbstractSearchIndex> operation)
        {
            var index = (AbstractSearchIndex) Index;
            var pending = new Stack<Item>();
            if (start != null)
            {
                pending.Push(start);
            }
            while (pending.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
                Item item = pending.Pop();
                foreach (SitecoreIndexableItem indexable in Versions(item).Where(indexable => !IsExcludedFromIndex(indexable)))
                {
                    operation(indexable, index);
                }
                foreach (Item child in item.GetChildren().Cast<Item>().Reverse())
                {
                    pending.Push(child);
                }
            }
        }

        private static IEnumerable<SitecoreIndexableItem> Versions(Item item)
        {
            foreach (var language in item.Languages)
            {
                Item inLanguage = item.Database.GetItem(item.ID, language);
                foreach (var number in inLanguage?.Versions.GetVersionNumbers() ?? new Version[0])
                {
                    yield return new SitecoreIndexableItem(item.Database.GetItem(item.ID, language, number));
                }
            }
        }
    }
}
