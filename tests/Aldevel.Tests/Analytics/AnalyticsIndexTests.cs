/*
 * Checks that the analytics index turns a contact indexable and a visit indexable into documents,
 * and that the analytics special-field fetcher lists the expected special fields. The first test
 * prepares a minimal host only when parts of it are missing: a config root and a core database. It
 * then builds an AnalyticsProviderIndex with its configuration, field-name translator and property
 * store, and initializes the index's operations. Two indexables are added through a
 * RecordingContext, which captures every document the operations hand it. The assertions then run
 * on those captured documents in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.Analytics;
using Aldevel.SearchProvider.Analytics.Fields;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Analytics.Models;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.Data;
using Xunit;

namespace Aldevel.Tests.Analytics
{
    public class AnalyticsIndexTests
    {
        [Fact]
        public void AnalyticsIndex_BuildsADocumentForAContactAndAVisit()
        {
            // The factory needs a site root that holds App_Config/Sitecore.config. When the
            // current root has none, a throwaway root under the temp folder, with an empty
            // settings section, is loaded instead. This lets the test run alone or after tests
            // that already loaded a host.
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "analytics-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
            // The property store below is bound to the core database, so that name is set up here
            // when no earlier test did it; the new Database object itself is not kept.
            if (!Database.GetDatabaseNames().Contains("core"))
            {
                new Database("core");
            }
            var configuration = new AldevelIndexConfiguration { DocumentOptions = new DocumentBuilderOptions(), FieldMap = new AldevelFieldMap() };
            var index = new AnalyticsProviderIndex("analytics_index", null) { Configuration = configuration, FieldNameTranslator = new AldevelFieldNameTranslator(), PropertyStore = new IndexDatabasePropertyStore("analytics_index", "core") };
            ((IAldevelIndexOperations) index.Operations).Initialize(configuration, null);
            var context = new RecordingContext(index);
            var visitEnd = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);

            // Each Add hands its document to the context, so Documents holds the contact at index
            // 0 and the visit at index 1.
            index.Operations.Add(new ContactIndexable("contact1", new Dictionary<string, object> { { "contact.FirstName", "Ada" } }), context, configuration);
            index.Operations.Add(new VisitIndexable("visit1", new Dictionary<string, object> { { "visit.EndDateTime", visitEnd } }), context, configuration);

            Assert.Equal(new[] { "sitecore://analytics/contact/contact1", "sitecore://analytics/visit/visit1" }, context.Documents.Select(document => document.ClickableUri));
            Assert.All(context.Documents, document => Assert.Equal("sitecoreanalyticsitem", document.ContentType));
            // Only contact.FirstName was supplied for the contact, so the presence of
            // contact.LatestVisitDate shows that the index adds that field on its own.
            Assert.True(context.Documents[0].Metadata.ContainsKey("contact.LatestVisitDate"));
        }

        [Fact]
        public void AnalyticsFieldFetcherFactory_ListsTheSpecialFieldsOfTheAnalyticsDocuments()
        {
            // Assert.Equal compares the sequences in order and by count, so the fetcher must list
            // exactly DataSource, LatestVersion and UniqueID, in that order.
            IFieldFetcher fetcher = new AnalyticsFieldFetcherFactory(new PipelineRunnerHandler()).CreateSitecoreSpecialFieldFetcher();

            Assert.Equal(new[] { SitecoreSpecialFields.DataSource, SitecoreSpecialFields.LatestVersion, SitecoreSpecialFields.UniqueID }.Select(field => field.OriginalFieldName),
                fetcher.ListFieldInformation().Select(field => field.OriginalFieldName));
        }

        /// <summary>
        /// Update context that records documents instead of writing them to an index. Every add or
        /// update appends the item cast to AldevelIndexableItem, so an item of another type throws
        /// InvalidCastException. Deletes, commits and optimizing do nothing, and work is never
        /// parallel.
        /// </summary>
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
