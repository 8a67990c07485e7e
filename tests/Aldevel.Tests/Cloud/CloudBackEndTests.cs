/*
 * Tests the cloud back end against a replacement server reached through m_Server, m_Client and
 * m_Organization: the fields handler, document batcher, documents handler, communication factory,
 * admin module factory and wait-and-retry step. m_Organization holds the server's in-memory state.
 * Tests set limits or a paused flag on it, then read the fields and documents it received. Nested
 * helper classes fill in for the host: a property store backed by a dictionary, a fixed list of
 * field configurations, a resource cache per client, and a factory that keeps the thread pool it
 * creates. Every handler and batcher built here reports to the shared m_CriticalErrors, which some
 * tests query afterwards.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Text;
using System.Threading;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Security;
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClient.Communication;
using Aldevel.CloudPlatformClient.Configuration;
using Aldevel.CloudPlatformClient.Conversion;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClient.DocumentManagement.Permissions;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClient.FieldsManagement;
using Aldevel.CloudPlatformClient.IndexAdministration;
using Aldevel.CloudPlatformClient.SecurityCacheManagement;
using Aldevel.CloudPlatformClient.SecurityProviderManagement;
using Aldevel.CloudPlatformClient.SourceManagement;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.CloudPlatformClientBase.FieldManagement;
using Aldevel.CloudPlatformClientBase.Pipelines;
using Aldevel.Framework;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Items;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchServiceProvider.Rest;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.Data;
using Xunit;

namespace Aldevel.Tests.Cloud
{
    /// <summary>
    /// The back end's field and document handlers (002) against the same replacement server.
    /// </summary>
    public partial class CloudPlatformClientTests
    {
        /// <summary>
        /// Critical-error handler that every handler and batcher built by these tests shares, so a
        /// test can later check whether an error such as DOCUMENT_LIMIT_EXCEEDED was recorded.
        /// xUnit creates a new class instance for each test, so each test starts with its own
        /// handler.
        /// </summary>
        private readonly ICriticalExceptionHandler m_CriticalErrors = new CriticalExceptionHandler(() => new DatabasePropertiesWrapper(new DatabaseProperties()), new AldevelSettings(new SettingsWrapper()), new JsonSerializer());

        /// <summary>
        /// Index property store in memory with the key web_index. Get returns null for a name that
        /// was never set, and Set overwrites any earlier value.
        /// </summary>
        private class PropertyStore : IIndexPropertyStore
        {
            private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();
            public string Key => "web_index";
            public string Get(string p_Name) => m_Values.TryGetValue(p_Name, out var value) ? value : null;
            public void Set(string p_Name, string p_Value) => m_Values[p_Name] = p_Value;
        }

        /// <summary>The index's field configurations, as the host's field fetchers would give them.</summary>
        private class IndexFields : IFieldsHandlerUtility
        {
            /// <summary>
            /// Tests add or change configurations in this list between calls. Every getter returns
            /// the same live list, whatever index name it is asked for.
            /// </summary>
            public List<FieldConfig> Fields { get; } = new List<FieldConfig>();
            public IEnumerable<FieldConfig> GetCompleteFieldConfigs() => Fields;
            public IEnumerable<FieldConfig> GetCompleteFieldConfigs(string p_IndexName) => Fields;
            public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFields() => Enumerable.Empty<ExternalFieldConfiguration>();
            public IEnumerable<IComputedFieldInformation> GetComputedFields() => Enumerable.Empty<IComputedFieldInformation>();
            public FieldConfig CreateFieldConfigFromFieldInformation(FieldInformation p_FieldInformation) => null;
        }

        /// <summary>The shared cache is keyed by the configuration's hash, which ignores the port when both URIs are the server's.</summary>
        private class OwnCache : IResourceCacheFactory
        {
            /// <summary>
            /// A new ResourceCache for each client keeps fields cached in one test out of another
            /// test.
            /// </summary>
            public IResourceCache GetResourceCache(ICloudPlatformClient p_Client) => new ResourceCache(p_Client);
        }

        /// <summary>The documents handler's thread pool, kept so that the test ends its workers (foreground threads), and its batcher, on the test's critical errors.</summary>
        private class HandlerParts : IManagedThreadPoolFactory, IIndexableDocumentBatcherFactory
        {
            private readonly CloudPlatformClientTests m_Test;
            public HandlerParts(CloudPlatformClientTests p_Test) => m_Test = p_Test;
            public IManagedThreadPool Pool { get; private set; }
            /// <summary>
            /// Keeps the last pool created, so the test's finally block can cancel its threads.
            /// </summary>
            public IManagedThreadPool CreateManagedThreadPool(int p_Threads) => Pool = new ManagedThreadPoolFactory().CreateManagedThreadPool(p_Threads);
            /// <summary>
            /// Builds the batcher with the same parts as CreateBatcher, reporting to the test's own
            /// critical-error handler.
            /// </summary>
            public IIndexableDocumentBatcher CreateIndexableDocumentBatcher(ICloudPlatformClient p_Client, Action<string> p_Sent)
                => new IndexableDocumentBatcher(p_Client, p_Sent, new JsonSerializer(), new AldevelSettings(new SettingsWrapper()), new TickTimerFactory(), new CloudIndexableBatchFactory(), m_Test.m_CriticalErrors);
        }

        private CloudPlatformFieldsHandler CreateFieldsHandler(IndexFields p_Fields, int p_BatchSize)
        {
            // Each fields handler gets a fresh property store backed by an empty dictionary.
            var properties = new IndexDatabaseProperties(new PropertyStore(), new DatabasePropertiesWrapper(new DatabaseProperties()));
            // The semicolon is the separator given to the field-config converter. p_BatchSize sets
            // how many fields the handler puts in one request.
            return new CloudPlatformFieldsHandler(p_Fields, new CloudFieldConfigConverter(";"), properties, m_Client, new OwnCache(), m_CriticalErrors, new FieldConfigMerger(), p_BatchSize);
        }

        private IndexableDocumentBatcher CreateBatcher(List<string> p_SentIds)
        {
            // Each id that the batcher reports as sent is appended to p_SentIds through the
            // callback.
            return new IndexableDocumentBatcher(m_Client, p_SentIds.Add, new JsonSerializer(), new AldevelSettings(new SettingsWrapper()), new TickTimerFactory(), new CloudIndexableBatchFactory(), m_CriticalErrors);
        }

        [Fact]
        public void FieldsHandler_SynchronizesTheIndexFieldsWithTheirCloudTypes_AndUpdatesAChangedOne()
        {
            var fields = new IndexFields();
            fields.Fields.Add(new FieldConfig { AldevelFieldName = "ftitle12345", FieldType = FieldType.Text, IncludeInResults = true });
            fields.Fields.Add(new FieldConfig { AldevelFieldName = "fcreated12345", FieldType = FieldType.Date });
            fields.Fields.Add(new FieldConfig { AldevelFieldName = "fsize12345", FieldType = FieldType.Long });
            var handler = CreateFieldsHandler(fields, 50);

            // Text maps to the platform type STRING, Date to DATE, and Long to LONG_64.
            handler.UpdateFields("web", "web_index", "12345");
            Assert.Equal("STRING", (string) m_Organization.Fields["ftitle12345"]["type"]);
            Assert.Equal("DATE", (string) m_Organization.Fields["fcreated12345"]["type"]);
            Assert.Equal("LONG_64", (string) m_Organization.Fields["fsize12345"]["type"]);

            // After a configuration changes, a second UpdateFields must update the field that
            // already exists on the platform.
            fields.Fields[0].IsFacet = true;
            handler.UpdateFields("web", "web_index", "12345");
            Assert.True((bool) m_Organization.Fields["ftitle12345"]["facet"]);
        }

        [Fact]
        public void FieldsHandler_ShrinksABatchThePlatformFindsTooLarge_UntilEveryFieldIsCreated()
        {
            // The server refuses any batch of more than two fields, while the handler starts with
            // batches of four. All five fields must still be created, which the handler can only
            // do by shrinking the batches the server refuses.
            m_Organization.FieldBatchLimit = 2;
            var fields = new IndexFields();
            for (int i = 0; i < 5; i++)
                fields.Fields.Add(new FieldConfig { AldevelFieldName = "ff" + i + "12345", FieldType = FieldType.Text });

            CreateFieldsHandler(fields, 4).UpdateFields("web", "web_index", "12345");

            Assert.Equal(5, m_Organization.Fields.Count);
        }

        [Fact]
        public void DocumentBatcher_PushesABatchThatIsFound_ThenADelete()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            var sent = new List<string>();
            var batcher = CreateBatcher(sent);

            // The document is only sent when ProcessUncommittedDocuments runs. The sent callback
            // then receives its id.
            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://home", Title = "Home page", OrderingId = 1 }, new ThreadHandlerContext());
            batcher.ProcessUncommittedDocuments();
            Assert.Equal("Home page", (string) m_Organization.AllDocuments.Single()["title"]);
            Assert.Equal(new[] { "doc://home" }, sent);

            // The delete goes through the same batching and only takes effect on the next
            // ProcessUncommittedDocuments.
            batcher.DeleteDocument("web", "doc://home", 2, false, new ThreadHandlerContext());
            batcher.ProcessUncommittedDocuments();
            Assert.Empty(m_Organization.AllDocuments);
        }

        [Fact]
        public void DocumentsHandler_PushesAnItemsDocumentThatIsFound_ThenItsDelete()
        {
            // Outside a rebuild, a batch goes up once this pause has passed.
            LoadHost("<setting name=\"Aldevel.Indexing.BatchTimeout\" value=\"00:00:00.100\" />");
            // A push source named web is created on the server first, as in the batcher tests.
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            var configuration = new AldevelIndexConfiguration();
            var documents = new CloudIndexableDocumentFactory(new CompressedStreamHandler(), new PermissionsProviderFactory().CreateProvider(configuration.SecurityConfiguration, true),
                new CloudSecurityMapper(), new AldevelIndexableItemHelper());
            var parts = new HandlerParts(this);
            // The same HandlerParts object serves as both the thread-pool factory and the batcher
            // factory, so the pool it keeps is the one this handler uses.
            var handler = new CloudPlatformDocumentsHandler(configuration, new AldevelFieldMap(), m_Client, documents, parts, new ThreadHandlerFactory(), new ThreadHandlerUtility(), new ThreadContextFactory(),
                new AccountFactory(), new SearchQueryHelper(new RestEndpointConfigurationFactory()), new PollerFactory(), new AldevelSettings(new SettingsWrapper()), IndexCustodianProvider.GetInstance(),
                new IndexDatabasePropertiesFactory(), parts, new RebuildStatusReporter(), m_CriticalErrors);
            var item = new AldevelIndexableItem { Id = "doc://home", Title = "Home page", ModifiedDate = DateTime.UtcNow };
            try
            {
                handler.AddDocument(item, "web", "doc://home");
                // The handler sends from worker threads, so the test polls the server's document
                // count for up to ten seconds instead of asserting at once.
                Assert.True(SpinWait.SpinUntil(() => m_Client.GetDocumentCount() == 1, 10000));
                Assert.Equal("Home page", (string) m_Organization.AllDocuments.Single()["title"]);

                handler.DeleteDocument(item, "web", "doc://home", new AldevelFieldNameTranslator(), new RestEndpointConfigurationFactory());
                Assert.True(SpinWait.SpinUntil(() => m_Client.GetDocumentCount() == 0, 10000));
            }
            finally
            {
                // Pool is set once the handler has created its pool. Cancelling its threads ends
                // the foreground workers, so the test run can finish.
                parts.Pool.CancelAllThreads();
            }
        }

        [Fact]
        public void DocumentsHandler_PushesTheWholeContentOfASmallImageThatCannotBeDecoded()
        {
            LoadHost("<setting name=\"Aldevel.Indexing.BatchTimeout\" value=\"00:00:00.100\" />");
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            var configuration = new AldevelIndexConfiguration();
            var documents = new CloudIndexableDocumentFactory(new CompressedStreamHandler(), new PermissionsProviderFactory().CreateProvider(configuration.SecurityConfiguration, true),
                new CloudSecurityMapper(), new AldevelIndexableItemHelper());
            var parts = new HandlerParts(this);
            var handler = new CloudPlatformDocumentsHandler(configuration, new AldevelFieldMap(), m_Client, documents, parts, new ThreadHandlerFactory(), new ThreadHandlerUtility(), new ThreadContextFactory(),
                new AccountFactory(), new SearchQueryHelper(new RestEndpointConfigurationFactory()), new PollerFactory(), new AldevelSettings(new SettingsWrapper()), IndexCustodianProvider.GetInstance(),
                new IndexDatabasePropertiesFactory(), parts, new RebuildStatusReporter(), m_CriticalErrors);
            // The SVG is plain text rather than a decodable raster image, yet its whole text must
            // reach the server unchanged as the document's content.
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"64\" height=\"64\"><title>Company logo</title></svg>";
            var item = new AldevelIndexableItem { Id = "doc://logo", Title = "Logo", ModifiedDate = DateTime.UtcNow, BinaryData = Encoding.UTF8.GetBytes(svg) };
            item.SetMetadata(MetadataNames.s_TemplateID, "F1828A2C-7E5D-4BBD-98CA-320474871548");
            try
            {
                handler.AddDocument(item, "web", "doc://logo");
                Assert.True(SpinWait.SpinUntil(() => m_Client.GetDocumentCount() == 1, 10000));
                Assert.Equal(svg, (string) m_Organization.AllDocuments.Single()[CloudPlatform.Platform.CONTENT_KEY]);
            }
            finally
            {
                parts.Pool.CancelAllThreads();
            }
        }

        [Fact]
        public void DocumentBatcher_AbortsABatchOverTheDocumentLimit_AndHoldsLaterBatchesBack()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            // A limit of zero makes the server refuse the very first document.
            m_Organization.DocumentsLimit = 0;
            var batcher = CreateBatcher(new List<string>());
            var context = new ThreadHandlerContext();

            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://home", OrderingId = 1 }, context);
            // The failed batch surfaces as BatchAbortedException wrapping a CriticalException. It
            // also marks the calling context as in error and records DOCUMENT_LIMIT_EXCEEDED in
            // the shared handler.
            var exception = Assert.Throws<BatchAbortedException>(() => batcher.ProcessUncommittedDocuments());
            Assert.IsType<CriticalException>(exception.InnerException);
            Assert.True(context.InError);
            Assert.True(m_CriticalErrors.HasCriticalErrorOccurred("DOCUMENT_LIMIT_EXCEEDED"));

            // Raising the limit afterwards does not let work through: once that critical error is
            // recorded, later batches are aborted as well and no document reaches the server.
            m_Organization.DocumentsLimit = 10;
            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://about", OrderingId = 2 }, new ThreadHandlerContext());
            Assert.Throws<BatchAbortedException>(() => batcher.ProcessUncommittedDocuments());
            Assert.Empty(m_Organization.AllDocuments);
        }

        [Fact]
        public void Communication_AbortsTheRebuildStopOfAPausedOrganization()
        {
            var configuration = new AldevelIndexConfiguration { CloudPlatformConfiguration = new CloudPlatformConfiguration { OrganizationId = "testorg", CloudPlatformUri = m_Server.BaseUri, IndexingEndpointUri = m_Server.BaseUri } };
            configuration.CloudPlatformConfiguration.SetUnencryptedApiKey("key-1234");
            // The factory is initialized with the configuration, translator, field fetcher
            // factory, properties and field map before it creates a communication; the database
            // list is empty.
            var factory = new CloudPlatformCommunicationFactory { CloudCommunicationConfiguration = new CloudCommunicationConfiguration() };
            factory.Initialize(configuration, new AldevelFieldNameTranslator(new AldevelIndexNamesBuilder("web_index")), new FieldFetcherFactory(), new IndexDatabaseProperties(new PropertyStore(), new DatabasePropertiesWrapper(new DatabaseProperties())),
                new AldevelFieldMap(), new UrlUtilities(), new IDatabaseWrapper[0]);
            IIndexCommunication communication = factory.CreateCommunication();
            // The organization is paused after the communication is created. The server then
            // rejects the stop-rebuild call, which must surface as a StopRebuildException whose
            // message mentions the pause.
            m_Organization.Paused = true;

            var exception = Assert.Throws<StopRebuildException>(() => communication.StopRebuild(new RebuildContext { SourceName = "web", IndexName = "web_index" }));
            Assert.Contains("paused", exception.Message);
        }

        [Fact]
        public void AdminModuleFactory_BuiltFromItsHandlerFactories_CreatesAModule()
        {
            var configuration = new AldevelIndexConfiguration { CloudPlatformConfiguration = new CloudPlatformConfiguration { OrganizationId = "testorg", CloudPlatformUri = m_Server.BaseUri, IndexingEndpointUri = m_Server.BaseUri } };
            configuration.CloudPlatformConfiguration.SetUnencryptedApiKey("key-1234");
            var properties = new IndexDatabaseProperties(new PropertyStore(), new DatabasePropertiesWrapper(new DatabaseProperties()));
            // The fields handler factory and the security provider factory share one property
            // store.
            var factory = new CloudPlatformAdminModuleFactory(configuration, new AldevelFieldNameTranslator(new AldevelIndexNamesBuilder("web_index")), new CloudPlatformFieldsHandlerFactory(new IndexFields(), new CloudFieldConfigConverter(";"), properties),
                new SecurityProviderHandlerFactory(properties), new SecurityCacheHandlerFactory(), new CloudPlatformSourceHandlerFactory(), new UrlUtilities());

            // IndexFields holds no configurations here, and the module built from the client
            // reports zero unused fields.
            Assert.Equal(0, factory.CreateAdminModule(m_Client).GetUnusedFieldsCount());
        }

        [Fact]
        public void WaitAndRetry_RepeatsACallFailingWithAListedStatus_UntilItSucceeds()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web" });
            m_Organization.Paused = true;
            var retry = new WaitAndRetry(m_CriticalErrors);
            // Only BadRequest is listed, with up to three retries and no wait between them.
            retry.AddStatusCodeGroup(new WaitAndRetryStatusCodeGroup { NumberOfRetry = 3, Interval = 0, StatusCodes = new List<HttpStatusCode> { HttpStatusCode.BadRequest } });
            int calls = 0;
            // Replays the failed REST call and counts each attempt. The organization is unpaused
            // on the second attempt, so the delete made then succeeds.
            string Delete(string p_Method, string p_Uri, string p_Content)
            {
                if (++calls == 2)
                    m_Organization.Paused = false;
                m_Client.DeleteDocument("web", "doc://home", 1);
                return "";
            }

            // NotFound is not a listed status, so the step leaves the args unsuccessful without
            // calling Delete even once.
            var notListed = new RestExceptionPipelineArgs("test", HttpStatusCode.NotFound, "DELETE", m_Server.BaseUri, null, Delete);
            retry.Process(notListed);
            Assert.False(notListed.IsSuccessful);
            Assert.Equal(0, calls);

            // BadRequest is listed. The first attempt fails while the organization is paused and
            // the second succeeds, so exactly two calls are made and the third allowed retry is
            // never used.
            var listed = new RestExceptionPipelineArgs("test", HttpStatusCode.BadRequest, "DELETE", m_Server.BaseUri, null, Delete);
            retry.Process(listed);
            Assert.True(listed.IsSuccessful);
            Assert.Equal(2, calls);
        }
    }
}
