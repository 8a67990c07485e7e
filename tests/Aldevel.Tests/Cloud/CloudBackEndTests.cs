using System.Collections.Generic;
using System.Net;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClient.Conversion;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClient.FieldsManagement;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.FieldManagement;
using Aldevel.CloudPlatformClientBase.Pipelines;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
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
        private readonly ICriticalExceptionHandler m_CriticalErrors = new CriticalExceptionHandler(() => new DatabasePropertiesWrapper(new DatabaseProperties()), new AldevelSettings(new SettingsWrapper()), new JsonSerializer());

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
            public IResourceCache GetResourceCache(ICloudPlatformClient p_Client) => new ResourceCache(p_Client);
        }

        private CloudPlatformFieldsHandler CreateFieldsHandler(IndexFields p_Fields, int p_BatchSize)
        {
            var properties = new IndexDatabaseProperties(new PropertyStore(), new DatabasePropertiesWrapper(new DatabaseProperties()));
            return new CloudPlatformFieldsHandler(p_Fields, new CloudFieldConfigConverter(";"), properties, m_Client, new OwnCache(), m_CriticalErrors, new FieldConfigMerger(), p_BatchSize);
        }

        private IndexableDocumentBatcher CreateBatcher(List<string> p_SentIds)
        {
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

            handler.UpdateFields("web", "web_index", "12345");
            Assert.Equal("STRING", (string) m_Organization.Fields["ftitle12345"]["type"]);
            Assert.Equal("DATE", (string) m_Organization.Fields["fcreated12345"]["type"]);
            Assert.Equal("LONG_64", (string) m_Organization.Fields["fsize12345"]["type"]);

            fields.Fields[0].IsFacet = true;
            handler.UpdateFields("web", "web_index", "12345");
            Assert.True((bool) m_Organization.Fields["ftitle12345"]["facet"]);
        }

        [Fact]
        public void FieldsHandler_ShrinksABatchThePlatformFindsTooLarge_UntilEveryFieldIsCreated()
        {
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

            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://home", Title = "Home page", OrderingId = 1 }, new ThreadHandlerContext());
            batcher.ProcessUncommittedDocuments();
            Assert.Equal("Home page", (string) m_Organization.AllDocuments.Single()["title"]);
            Assert.Equal(new[] { "doc://home" }, sent);

            batcher.DeleteDocument("web", "doc://home", 2, false, new ThreadHandlerContext());
            batcher.ProcessUncommittedDocuments();
            Assert.Empty(m_Organization.AllDocuments);
        }

        [Fact]
        public void DocumentBatcher_AbortsABatchOverTheDocumentLimit_AndHoldsLaterBatchesBack()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web", SourceType = "PUSH" });
            m_Organization.DocumentsLimit = 0;
            var batcher = CreateBatcher(new List<string>());
            var context = new ThreadHandlerContext();

            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://home", OrderingId = 1 }, context);
            var exception = Assert.Throws<BatchAbortedException>(() => batcher.ProcessUncommittedDocuments());
            Assert.IsType<CriticalException>(exception.InnerException);
            Assert.True(context.InError);
            Assert.True(m_CriticalErrors.HasCriticalErrorOccurred("DOCUMENT_LIMIT_EXCEEDED"));

            m_Organization.DocumentsLimit = 10;
            batcher.AddDocument("web", new CloudIndexableDocument { DocumentId = "doc://about", OrderingId = 2 }, new ThreadHandlerContext());
            Assert.Throws<BatchAbortedException>(() => batcher.ProcessUncommittedDocuments());
            Assert.Empty(m_Organization.AllDocuments);
        }

        [Fact]
        public void WaitAndRetry_RepeatsACallFailingWithAListedStatus_UntilItSucceeds()
        {
            m_Client.AddSource(new CloudSourceConfig { Name = "web" });
            m_Organization.Paused = true;
            var retry = new WaitAndRetry(m_CriticalErrors);
            retry.AddStatusCodeGroup(new WaitAndRetryStatusCodeGroup { NumberOfRetry = 3, Interval = 0, StatusCodes = new List<HttpStatusCode> { HttpStatusCode.BadRequest } });
            int calls = 0;
            string Delete(string p_Method, string p_Uri, string p_Content)
            {
                if (++calls == 2)
                    m_Organization.Paused = false;
                m_Client.DeleteDocument("web", "doc://home", 1);
                return "";
            }

            var notListed = new RestExceptionPipelineArgs("test", HttpStatusCode.NotFound, "DELETE", m_Server.BaseUri, null, Delete);
            retry.Process(notListed);
            Assert.False(notListed.IsSuccessful);
            Assert.Equal(0, calls);

            var listed = new RestExceptionPipelineArgs("test", HttpStatusCode.BadRequest, "DELETE", m_Server.BaseUri, null, Delete);
            retry.Process(listed);
            Assert.True(listed.IsSuccessful);
            Assert.Equal(2, calls);
        }
    }
}
