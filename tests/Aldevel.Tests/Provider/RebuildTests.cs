using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Aldevel.Framework.Fields;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.Data;
using Sitecore.Data.Items;
using Xunit;

namespace Aldevel.Tests.Provider
{
    /// <summary>
    /// A rebuild's crawl, begun behind the licence check: the index's crawler walks the stand-in items
    /// into the index operations, which build one document per item version.
    /// </summary>
    public class RebuildTests
    {
        [Fact]
        public void Crawl_BuildsADocumentPerItemUnderTheRoot()
        {
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "rebuild-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
            if (!Database.GetDatabaseNames().Contains("core"))
            {
                new Database("core");
            }
            var database = new Database("rebuild-" + Guid.NewGuid().ToString("N"));
            Item sitecore = database.AddItem(new Item(ID.NewID, "sitecore", ID.NewID, ID.Null, database));
            Item content = database.AddItem(new Item(ID.NewID, "content", ID.NewID, sitecore.ID, database));
            content.AddVersion();
            database.AddItem(new Item(ID.NewID, "home", ID.NewID, content.ID, database)).AddVersion();
            database.AddItem(new Item(ID.NewID, "system", ID.NewID, sitecore.ID, database)).AddVersion();

            var configuration = new AldevelIndexConfiguration { DocumentOptions = new DocumentBuilderOptions(), FieldMap = new AldevelFieldMap() };
            var index = new ProviderIndex("rebuild_index")
            {
                Configuration = configuration,
                FieldNameTranslator = new AldevelFieldNameTranslator(),
                PropertyStore = new IndexDatabasePropertyStore("rebuild_index", "core")
            };
            var crawler = new SitecoreItemCrawler { Database = database.Name, Root = "/sitecore/content" };
            index.AddCrawler(crawler);
            crawler.Initialize(index);
            ((IAldevelIndexOperations) index.Operations).Initialize(configuration, null);

            var context = new RecordingContext(index);
            crawler.RebuildFromRoot(context, IndexingOptions.Default);

            Assert.Equal(new[] { "content", "home" }, context.Documents.Select(document => document.Metadata["_name"].ToString()));
        }

        private class RecordingContext : IProviderUpdateContext
        {
            public RecordingContext(ISearchIndex p_Index)
            {
                Index = p_Index;
            }

            public List<AldevelIndexableItem> Documents { get; } = new List<AldevelIndexableItem>();
            public ISearchIndex Index { get; }
            public bool IsParallel => false;
            public ParallelOptions ParallelOptions => new ParallelOptions();
            public ICommitPolicyExecutor CommitPolicyExecutor => new CommitPolicyExecutor();
            public void AddDocument(object p_Item, IExecutionContext p_Context) => Documents.Add((AldevelIndexableItem) p_Item);
            public void AddDocument(object p_Item, params IExecutionContext[] p_Contexts) => Documents.Add((AldevelIndexableItem) p_Item);
            public void UpdateDocument(object p_Item, object p_Criteria, IExecutionContext p_Context) => Documents.Add((AldevelIndexableItem) p_Item);
            public void UpdateDocument(object p_Item, object p_Criteria, params IExecutionContext[] p_Contexts) => Documents.Add((AldevelIndexableItem) p_Item);
            public void Delete(IIndexableUniqueId p_Id) { }
            public void Delete(IIndexableId p_Id) { }
            public void Commit() { }
            public void Optimize() { }
            public void Dispose() { }
        }
    }
}
