/*
 * Sends document adds and deletes to a cloud index client through a bounded thread pool, and runs
 * the closing steps of a full rebuild. StartRebuild takes a rebuild ordering ID and clears the set
 * of sent IDs. Each AddDocument or DeleteDocument builds a cloud document, gives it its own
 * ordering ID and queues a thread handler that works through one shared batcher. The batcher
 * reports each sent ID back through HandleDocumentSentToIndex, which fills that set. StopRebuild
 * is meant to come last: it waits for the pool, flushes the batcher, polls search until the sent
 * documents are counted, asks the client to delete documents older than the rebuild ordering ID,
 * polls until they are gone, and always tells the client the rebuild stopped.
 */
using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Items;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.Framework;
using Aldevel.SearchServiceProvider.Rest;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Class Added/Deletes, Validate indexing operations from Aldevel for Sitecore Cloud API.
  /// </summary>
  public class CloudPlatformDocumentsHandler : ICloudPlatformDocumentsHandler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #region Fields
    private readonly AldevelIndexConfiguration m_Configuration;
    private readonly IAldevelFieldMap m_AldevelFieldMap;
    private readonly ICloudPlatformClient m_CloudPlatformClient;
    private readonly ICloudIndexableDocumentFactory m_CloudIndexableDocumentFactory;
    private readonly IManagedThreadPool m_ManagedThreadPool;
    private readonly IThreadHandlerFactory m_ThreadHandlerFactory;
    private readonly IThreadHandlerUtility m_ThreadHandlerUtility;
    /// <summary>
    /// IDs the batcher reported as sent during the current rebuild. They are compared
    /// case-insensitively, so IDs that differ only by case count once. Count becomes the expected
    /// number of committed documents in StopRebuild.
    /// </summary>
    private readonly HashSet<string> m_IndexedDocuments;
    private readonly IAccountFactory m_AccountFactory;
    private readonly ISearchQueryHelper m_SearchQueryHelper;
    private readonly IPollerFactory m_PollerFactory;
    private readonly IAldevelSettings m_AldevelSettings;
    private readonly IIndexCustodian m_IndexCustodian;
    private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;
    private readonly IIndexableDocumentBatcher m_IndexableDocumentBatcher;
    private readonly IRebuildStatusReporter m_RebuildStatusReporter;
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
    /// <summary>
    /// -1 means no count has been recorded yet. Poll counts are unsigned, so the first poll can
    /// never equal it and always records a value. The same holds for m_LastCommittedTotalCount.
    /// </summary>
    internal int m_LastDeletedTotalCount = -1;
    internal int m_LastCommittedTotalCount = -1;
    /// <summary>
    /// Time the recorded count last changed. InitializeLastTotalCount sets it to DateTime.MaxValue,
    /// so the elapsed time is negative and no inactivity timeout can fire before a first count is
    /// stored.
    /// </summary>
    private DateTime m_LastDeletedTotalCountDateTime;
    private DateTime m_LastCommittedTotalCountDateTime;
    /// <summary>
    /// Set once per rebuild in StartRebuild, and given to DeleteOldDocuments when the rebuild
    /// stops.
    /// </summary>
    private long m_RebuildOrderingId;
    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudPlatformDocumentsHandler" /> class.
    /// </summary>
    /// <param name="p_Configuration">The Aldevel index configuration.</param>
    /// <param name="p_AldevelFieldMap">The Aldevel field map.</param>
    /// <param name="p_CloudPlatformClient">The cloud platform rest client.</param>
    /// <param name="p_CloudIndexableDocumentFactory">The cloud indexable document factory.</param>
    /// <param name="p_ThreadHandlerFactory">The thread handler factory.</param>
    /// <param name="p_ThreadHandlerUtility">The thread handler utility.</param>
    /// <param name="p_ThreadContextFactory">The thread context factory.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Configuration</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_AldevelFieldMap</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_CloudPlatformClient</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_CloudIndexableDocumentFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadHandlerFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadHandlerUtility</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadContextFactory</c> is <c>null</c>.</exception>
    public CloudPlatformDocumentsHandler(AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap,
      ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory,
      IThreadHandlerFactory p_ThreadHandlerFactory, IThreadHandlerUtility p_ThreadHandlerUtility,
      IThreadContextFactory p_ThreadContextFactory)
      : this(p_Configuration, p_AldevelFieldMap, p_CloudPlatformClient, p_CloudIndexableDocumentFactory, new ManagedThreadPoolFactory(p_ThreadContextFactory),
      p_ThreadHandlerFactory, p_ThreadHandlerUtility, p_ThreadContextFactory, new AccountFactory(),
      new SearchQueryHelper(new RestEndpointConfigurationFactory()), new PollerFactory(), new AldevelSettings(new SettingsWrapper()),
        IndexCustodianProvider.GetInstance(), new IndexDatabasePropertiesFactory(), new IndexableDocumentBatcherFactory(),
        new RebuildStatusReporter(), CriticalExceptionHandler.Instance) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudPlatformDocumentsHandler" /> class.
    /// </summary>
    /// <param name="p_Configuration">The Aldevel index configuration.</param>
    /// <param name="p_AldevelFieldMap">The Aldevel field map.</param>
    /// <param name="p_CloudPlatformClient">The cloud platform REST client.</param>
    /// <param name="p_CloudIndexableDocumentFactory">The cloud indexable document factory.</param>
    /// <param name="p_ManagedThreadPoolFactory">The managed thread pool factory.</param>
    /// <param name="p_ThreadHandlerFactory">The thread handler factory.</param>
    /// <param name="p_ThreadHandlerUtility">The thread handler utility.</param>
    /// <param name="p_ThreadContextFactory">The thread context factory.</param>
    /// <param name="p_AccountFactory">The account factory.</param>
    /// <param name="p_SearchQueryHelper">The search query helper.</param>
    /// <param name="p_PollerFactory">The poller factory.</param>
    /// <param name="p_AldevelSettings">The aldevel settings.</param>
    /// <param name="p_IndexCustodian">The index custodian.</param>
    /// <param name="p_IndexDatabasePropertiesFactory">The database properties factory.</param>
    /// <param name="p_IndexableDocumentBatcherFactory">The index document batcher factory.</param>
    /// <param name="p_RebuildStatusReporter">The rebuild status reporter.</param>
    /// <param name="p_CriticalExceptionHandler">The critical exception handler.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Configuration</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_AldevelFieldMap</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_CloudPlatformClient</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_CloudIndexableDocumentFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ManagedThreadPoolFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadHandlerFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadHandlerUtility</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_ThreadContextFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_AccountFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_SearchQueryHelper</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_PollerFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_AldevelSettings</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_IndexCustodian</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_IndexDatabasePropertiesFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_IndexableDocumentBatcherFactory</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_RebuildStatusReporter</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_CriticalExceptionHandler</c> is <c>null</c>.</exception>
    internal CloudPlatformDocumentsHandler(AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap,
      ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory,
      IManagedThreadPoolFactory p_ManagedThreadPoolFactory, IThreadHandlerFactory p_ThreadHandlerFactory, IThreadHandlerUtility p_ThreadHandlerUtility,
      IThreadContextFactory p_ThreadContextFactory, IAccountFactory p_AccountFactory, ISearchQueryHelper p_SearchQueryHelper,
      IPollerFactory p_PollerFactory, IAldevelSettings p_AldevelSettings, IIndexCustodian p_IndexCustodian,
      IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory, IIndexableDocumentBatcherFactory p_IndexableDocumentBatcherFactory,
      IRebuildStatusReporter p_RebuildStatusReporter, ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_CloudIndexableDocumentFactory, () => p_CloudIndexableDocumentFactory);
      Precondition.NotNull(p_ManagedThreadPoolFactory, () => p_ManagedThreadPoolFactory);
      Precondition.NotNull(p_ThreadHandlerFactory, () => p_ThreadHandlerFactory);
      Precondition.NotNull(p_ThreadHandlerUtility, () => p_ThreadHandlerUtility);
      Precondition.NotNull(p_ThreadContextFactory, () => p_ThreadContextFactory);
      Precondition.NotNull(p_AccountFactory, () => p_AccountFactory);
      Precondition.NotNull(p_SearchQueryHelper, () => p_SearchQueryHelper);
      Precondition.NotNull(p_PollerFactory, () => p_PollerFactory);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_IndexCustodian, () => p_IndexCustodian);
      Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);
      Precondition.NotNull(p_IndexableDocumentBatcherFactory, () => p_IndexableDocumentBatcherFactory);
      Precondition.NotNull(p_RebuildStatusReporter, () => p_RebuildStatusReporter);
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);
      m_Configuration = p_Configuration;
      m_AldevelFieldMap = p_AldevelFieldMap;
      m_CloudPlatformClient = p_CloudPlatformClient;
      m_CloudIndexableDocumentFactory = p_CloudIndexableDocumentFactory;
      m_ThreadHandlerFactory = p_ThreadHandlerFactory;
      m_ThreadHandlerUtility = p_ThreadHandlerUtility;
      // The pool is sized from MaximumIndexingConnections, which bounds how many add or delete
      // handlers run at once.
      m_ManagedThreadPool = p_ManagedThreadPoolFactory.CreateManagedThreadPool(p_Configuration.MaximumIndexingConnections);
      m_IndexedDocuments = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      m_AccountFactory = p_AccountFactory;
      m_SearchQueryHelper = p_SearchQueryHelper;
      m_PollerFactory = p_PollerFactory;
      m_AldevelSettings = p_AldevelSettings;
      m_IndexCustodian = p_IndexCustodian;
      m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
      m_RebuildStatusReporter = p_RebuildStatusReporter;
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
      // Built after the client field is assigned, so the batcher receives the client and the
      // callback that records sent document IDs.
      m_IndexableDocumentBatcher = p_IndexableDocumentBatcherFactory.CreateIndexableDocumentBatcher(m_CloudPlatformClient, HandleDocumentSentToIndex);
    }
    #endregion
    #region Methods
    /// <summary>
    /// Clears the identity existence cache.
    /// </summary>
    public void ClearIdentityExistenceCache()
    {
      m_CloudIndexableDocumentFactory.ClearIdentityExistenceCache();
    }

    /// <summary>
    /// Starts the rebuild.
    /// </summary>
    /// <param name="p_Context">The RebuildContext.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Context</c> is <c>null</c>.</exception>
    public void StartRebuild(RebuildContext p_Context)
    {
      s_Logger.TraceEntering("StartRebuild");

      Precondition.NotNull(p_Context, () => p_Context);

      // Taken before any document of this rebuild gets its own ordering ID from the same
      // CreateOrderingId. That makes it the boundary passed to DeleteOldDocuments at stop time.
      m_RebuildOrderingId = CreateOrderingId();

      // Resets the delay state that ValidateDelay checks before every add and delete, so the new
      // rebuild starts from that reset state.
      m_CriticalExceptionHandler.ResetDelay();

      // Clearing the set drops IDs from an earlier rebuild. Otherwise they would inflate the
      // expected committed count in StopRebuild.
      m_IndexedDocuments.Clear();
      m_CloudPlatformClient.StartRebuild(p_Context.SourceName);

      s_Logger.TraceExiting("StartRebuild");
    }

    /// <summary>
    /// Stops the rebuild.
    /// </summary>
    /// <param name="p_Context">The rebuild context.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Context</c> is <c>null</c>.</exception>
    public void StopRebuild(RebuildContext p_Context)
    {
      s_Logger.TraceEntering("StopRebuild");

      Precondition.NotNull(p_Context, () => p_Context);

      try
      {
        // Any StopRebuildException or other failure from waiting, polling or the critical-error
        // check propagates to the caller, and the finally block still runs.
        ProcessStopRebuild(p_Context);
      }
      finally
      {
        // Runs in every case, including when ProcessStopRebuild skipped its work because indexing
        // is paused.
        m_CloudPlatformClient.StopRebuild(p_Context.SourceName);
      }

      s_Logger.TraceExiting("StopRebuild");
    }

    /// <summary>
    /// Adds the document.
    /// </summary>
    /// <param name="p_Document">The document.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_DocumentId">The document id.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Document</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentException"><c>p_Sourcename</c> will be null.</exception>
    /// <exception cref="System.ArgumentException"><c>p_Sourcename</c> will be empty.</exception>
    /// <exception cref="System.ArgumentException"><c>p_DocumentId</c> will be null.</exception>
    /// <exception cref="System.ArgumentException"><c>p_DocumentId</c> will be empty.</exception>
    public void AddDocument(AldevelIndexableItem p_Document, string p_SourceName, string p_DocumentId)
    {
      s_Logger.TraceEntering("AddDocument");

      Precondition.NotNull(p_Document, () => p_Document);
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);

      // Checked before the document is built, using the same key that ValidateCriticalError reads
      // when the rebuild stops.
      m_CriticalExceptionHandler.ValidateDelay("DOCUMENT_LIMIT_EXCEEDED");

      // The factory turns the indexable item into a cloud document, using the index configuration
      // and the field map.
      ICloudIndexableDocument cloudDocument = m_CloudIndexableDocumentFactory.CreateCloudIndexableDocument(p_Document, m_Configuration, m_AldevelFieldMap);
      // Each document gets a fresh ordering ID. Documents added after StartRebuild therefore carry
      // IDs taken after m_RebuildOrderingId.
      SetDocumentIdAndOrderingId(cloudDocument, p_DocumentId);
      // The handler is created through a delegate so ProcessThreadHandler can supply the reset
      // event and context it builds itself.
      ProcessThreadHandler(cloudDocument.DocumentId, delegate (System.Threading.ManualResetEvent p_ManualResetEvent, ThreadHandlerContext p_ThreadHandlerContext)
      {
        // The add handler gets both the client and the shared batcher. The batcher is what later
        // calls HandleDocumentSentToIndex.
        return m_ThreadHandlerFactory.CreateAddDocumentThreadHandler(m_CloudPlatformClient, cloudDocument, p_SourceName, p_ManualResetEvent, p_ThreadHandlerContext, m_IndexableDocumentBatcher);
      });

      // Called after queuing, as also happens after deletes and after the old-document delete
      // request.
      m_Configuration.QueryConfiguration.ResetMaximumAge();

      s_Logger.TraceExiting("AddDocument");
    }

    /// <summary>
    /// Deletes the document.
    /// </summary>
    /// <param name="p_Document">The document.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_DocumentId">The document id.</param>
    /// <exception cref="System.ArgumentNullException"><c>p_Document</c> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentException"><c>p_Sourcename</c> will be null. </exception>
    /// <exception cref="System.ArgumentException"><c>p_Sourcename</c> will be empty.</exception>
    /// <exception cref="System.ArgumentException"><c>p_DocumentId</c> will be null.</exception>
    /// <exception cref="System.ArgumentException"><c>p_DocumentId</c> will be empty.</exception>
    /// <exception cref="System.ArgumentNullException"><c>p_FieldNameTranslator</c> is <c>null</c>.</exception>
    public void DeleteDocument(AldevelIndexableItem p_Document, string p_SourceName, string p_DocumentId, IFieldNameTranslator p_FieldNameTranslator,
        IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
    {
      s_Logger.TraceEntering("DeleteDocument");

      Precondition.NotNull(p_Document, () => p_Document);
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

      m_CriticalExceptionHandler.ValidateDelay("DOCUMENT_LIMIT_EXCEEDED");

      // A delete still builds a full cloud document, so it carries the given ID and a fresh
      // ordering ID like an add.
      ICloudIndexableDocument cloudDocument = m_CloudIndexableDocumentFactory.CreateCloudIndexableDocument(p_Document, m_Configuration, m_AldevelFieldMap);
      SetDocumentIdAndOrderingId(cloudDocument, p_DocumentId);
      // Unlike the add handler, the delete handler is not given the client. It works only through
      // the shared batcher.
      ProcessThreadHandler(cloudDocument.DocumentId, (p_ManualResetEvent, p_ThreadHandlerContext) =>
          m_ThreadHandlerFactory.CreateDeleteDocumentThreadHandler(cloudDocument, p_SourceName, p_ManualResetEvent, p_ThreadHandlerContext, m_IndexableDocumentBatcher));

      m_Configuration.QueryConfiguration.ResetMaximumAge();

      s_Logger.TraceExiting("DeleteDocument");
    }

    /// <summary>
    /// Runs every closing step of a rebuild unless the custodian reports indexing paused for the
    /// index; in that case it only logs and reports. The steps are: wait for threads, flush the
    /// batcher, check the document-limit error, reset trackers, optionally poll for committed
    /// documents, request deletion of old documents, and optionally poll until they are gone. Each
    /// log message is also sent to the rebuild status reporter.
    /// </summary>
    private void ProcessStopRebuild(RebuildContext p_Context)
    {
      if (!m_IndexCustodian.IsIndexingPaused(p_Context.IndexName))
      {
        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Waiting for documents to be uploaded to Aldevel Cloud...");
        // Waits using the configured completion interval and timeout. If it returns false, the
        // rebuild is aborted with StopRebuildException before anything is flushed or deleted.
        if (!m_ManagedThreadPool.WaitForAllThreadsToFinish(m_AldevelSettings.IndexingThreadCompletionInterval, m_AldevelSettings.IndexingThreadCompletionTimeout))
        {
          throw new StopRebuildException("All add document actions have not completed in the allotted time. Aborting rebuild.");
        }

        // Flushed only after every handler has finished, so all documents handed to the batcher
        // are included. Any IDs it reports are in m_IndexedDocuments before the count is read.
        m_IndexableDocumentBatcher.ProcessUncommittedDocuments();

        // Checked after the flush, so a limit error raised while sending the last batch still
        // aborts before old documents are deleted.
        ValidateCriticalError();

        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Documents are uploaded.");

        // Resets both counters and timestamps before either poller runs. The trackers therefore
        // start clean on every stop.
        InitializeLastTotalCount();

        // With no sent documents there is nothing to wait for, so committed polling is skipped.
        // Old documents are still deleted.
        if (m_IndexedDocuments.Count > 0)
        {
          if (m_AldevelSettings.IndexingCommittedDocumentsPollingEnabled)
          {
            // The expected count is the number of distinct IDs reported as sent, for example 250
            // if 250 documents went through the batcher.
            IPoller addedDocumentsPoller = CreateAddedDocumentsPoller(p_Context.SourceName, p_Context.FieldNameTranslator, p_Context.LastRebuildDate,
                m_IndexedDocuments.Count, p_Context.IndexName);
            LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Waiting for documents to be searchable...");
            addedDocumentsPoller.WaitUntilComplete();
            LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Documents are searchable.");
          }
        }
        else
        {
          LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "No documents were indexed.");
        }

        // Sends the rebuild ordering ID and the configured delete delay. It runs whether or not
        // committed polling was enabled or any documents were indexed.
        m_CloudPlatformClient.DeleteOldDocuments(p_Context.SourceName, m_RebuildOrderingId, m_AldevelSettings.IndexingDeleteOldDocumentsDelay);
        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Request sent to delete old documents.");
        m_Configuration.QueryConfiguration.ResetMaximumAge();

        if (m_AldevelSettings.IndexingDeletedDocumentsPollingEnabled)
        {
          // Counts documents of this source that lack the lastRebuildDate field or carry one older
          // than the rebuild date, and waits until none remain.
          IPoller deletedDocumentsPoller = CreateDeletedDocumentsPoller(p_Context.SourceName, p_Context.FieldNameTranslator, p_Context.LastRebuildDate, p_Context.IndexName);
          LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Waiting for old documents to be deleted...");
          deletedDocumentsPoller.WaitUntilComplete();
          LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Old documents removed.");
        }
      }
      else
      {
        LogInfoDocumentsValidation(p_Context.IndexName, p_Context.SourceName, "Stop rebuild skipped because the indexing process was paused.");
      }
    }

    /// <summary>
    /// Checks rebuild critical errors.
    /// </summary>
    private void ValidateCriticalError()
    {
      if (m_CriticalExceptionHandler.HasCriticalErrorOccurred("DOCUMENT_LIMIT_EXCEEDED"))
      {
        throw new StopRebuildException("License document limit exceeded. Indexing operations are disabled.");
      }
    }

    /// <summary>
    /// Builds a reset event and a context, asks the supplied delegate for a handler, tags the
    /// context with the document ID, and queues the handler on the bounded pool. The caller returns
    /// at once without waiting for the handler.
    /// </summary>
    private void ProcessThreadHandler(string p_DocumentId, Func<System.Threading.ManualResetEvent, ThreadHandlerContext, IThreadHandler> p_CreateThreadHandler)
    {
      System.Threading.ManualResetEvent manualResetEvent = m_ThreadHandlerUtility.CreateManualResetEvent();
      ThreadHandlerContext threadHandlerContext = m_ThreadHandlerUtility.CreateThreadHandlerContext();
      IThreadHandler threadHandler = p_CreateThreadHandler(manualResetEvent, threadHandlerContext);
      threadHandlerContext.ContextReference = p_DocumentId;
      m_ManagedThreadPool.Queue(threadHandler);
    }

    /// <summary>
    /// Synchronized locks on the instance, so concurrent batcher callbacks do not modify the
    /// HashSet, which is not thread-safe, at the same time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal void HandleDocumentSentToIndex(string p_DocumentId)
    {
      m_IndexedDocuments.Add(p_DocumentId);
    }

    /// <summary>
    /// Writes both IDs onto the cloud document before it is handed to a thread handler.
    /// </summary>
    private void SetDocumentIdAndOrderingId(ICloudIndexableDocument p_CloudIndexableDocument, string p_DocumentId)
    {
      p_CloudIndexableDocument.DocumentId = p_DocumentId;
      p_CloudIndexableDocument.OrderingId = CreateOrderingId();
    }

    /// <summary>
    /// Used both for the per-rebuild boundary and for each document, so both come from the same
    /// tick source.
    /// </summary>
    private long CreateOrderingId()
    {
      return DateTimeUtilities.GetNextTick();
    }

    /// <summary>
    /// Creates the deleted documents poller.
    /// </summary>
    /// <param name="p_SourceName">The source name.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_LastRebuildDate">The rebuild date.</param>
    /// <param name="p_IndexName">The index name.</param>
    /// <returns></returns>
    private IPoller CreateDeletedDocumentsPoller(string p_SourceName, IFieldNameTranslator p_FieldNameTranslator, DateTime p_LastRebuildDate, string p_IndexName)
    {
      string lastRebuildDateFieldName = p_FieldNameTranslator.TranslateToAldevelFormat("lastRebuildDate");
      // NumberOfResults is 0 because only TotalCount is read. MaximumAge is 0 and the time zone is
      // UTC for comparing against the UTC-formatted rebuild date. The source constant restricts
      // the count to this source's documents.
      QueryParams queryParams = new QueryParams
      {
        AdvancedExpression = string.Format("NOT @{0} OR @{0}<{1}", lastRebuildDateFieldName, DateTimeUtilities.ToIndexSearchFormat(p_LastRebuildDate)),
        ConstantExpression = string.Format(@"@{0}==""{1}""", "source", p_SourceName),
        TimeZone = TimeZoneInfo.Utc,
        NumberOfResults = 0,
        MaximumAge = 0,
        Origins = new List<string> { "polling", "deletedDocuments" },
        SortByCriteria = new List<AbstractSortBy> { new FieldSortBy(lastRebuildDateFieldName, true) },
        IndexName = p_IndexName,
        SearchHub = "Aldevel for Sitecore Rebuild Process"
      };

      // The check function queries the count and calls Reset on the controller whenever the count
      // differs from the last recorded one. The delay function doubles the current delay, for
      // example 2s, 4s, 8s. The last two arguments are the configured initial and maximum polling
      // intervals.
      return m_PollerFactory.CreateIncrementingPoller(controller =>
      {
        QueryResults results = ExecuteQuery(queryParams);
        if (results.TotalCount != m_LastDeletedTotalCount)
        {
          controller.Reset();
          s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format("{0} remaining documents.", results.TotalCount)));
        }

        // AreDocumentsDeleted decides completion and records the count and time, which the next
        // comparison above reads.
        return AreDocumentsDeleted(results.TotalCount, p_SourceName);
      },
      currentDelay => currentDelay.Add(currentDelay),
      m_AldevelSettings.IndexingDeletedDocumentsPollingInterval, m_AldevelSettings.IndexingDeletedDocumentsMaximumPollingInterval);
    }

    /// <summary>
    /// Creates the added documents poller.
    /// </summary>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_LastRebuildDate">The last rebuild date.</param>
    /// <param name="p_ExpectedNumberOfDocuments">The expected number of documents.</param>
    /// <param name="p_IndexName">The index name.</param>
    /// <returns></returns>
    private IPoller CreateAddedDocumentsPoller(string p_SourceName, IFieldNameTranslator p_FieldNameTranslator, DateTime p_LastRebuildDate, int p_ExpectedNumberOfDocuments, string p_IndexName)
    {
      // The field name is translated from the same logical name as in the deleted-documents query,
      // but with an extra false argument.
      string lastRebuildDateFieldName = p_FieldNameTranslator.TranslateToAldevelFormat("lastRebuildDate", false);
      QueryParams queryParams = new QueryParams
      {
        AdvancedExpression = string.Format("@{0}>={1} ", lastRebuildDateFieldName, DateTimeUtilities.ToIndexSearchFormat(p_LastRebuildDate)),
        ConstantExpression = string.Format(@"@{0}==""{1}""", "source", p_SourceName),
        TimeZone = TimeZoneInfo.Utc,
        NumberOfResults = 0,
        MaximumAge = 0,
        UseVirtualQueryPipeline = true,
        Origins = new List<string> { "polling", "addedDocuments" },
        IndexName = p_IndexName,
        SearchHub = "Aldevel for Sitecore Rebuild Process"
      };

      // Same polling pattern as the deleted-documents poller: Reset on any change in count, a
      // doubling delay, and the committed-document interval settings.
      return m_PollerFactory.CreateIncrementingPoller(controller =>
      {
        QueryResults results = ExecuteQuery(queryParams);
        if (results.TotalCount != m_LastCommittedTotalCount)
        {
          controller.Reset();
          s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format("Committed documents: {0} / {1}", results.TotalCount, p_ExpectedNumberOfDocuments)));
        }

        // The cast to uint receives a positive value, because this poller is only created when at
        // least one document was sent.
        return AreDocumentsCommitted(results.TotalCount, (uint)p_ExpectedNumberOfDocuments, p_SourceName);
      }, currentDelay => currentDelay.Add(currentDelay),
      m_AldevelSettings.IndexingCommittedDocumentsPollingInterval, m_AldevelSettings.IndexingCommittedDocumentsMaximumPollingInterval);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="p_QueryParams">The query params.</param>
    /// <returns></returns>
    private QueryResults ExecuteQuery(QueryParams p_QueryParams)
    {
      try
      {
        // Searches as the configured username if one is set, otherwise as the current user's
        // account.
        return m_SearchQueryHelper.ExecuteQuery(p_QueryParams, GetSearchUserName());
      }
      catch (Exception ex)
      {
        // Any query failure becomes a StopRebuildException, so a search error during polling
        // aborts the rebuild like a thread-wait timeout does.
        throw new StopRebuildException("An error occurred while querying indexed documents.", ex);
      }
    }

    /// <summary>
    /// Validates if all the documents are deleted.
    /// </summary>
    /// <param name="p_ActualTotalCount">The actual total count.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <returns></returns>
    private bool AreDocumentsDeleted(uint p_ActualTotalCount, string p_SourceName)
    {
      // Done when the count reaches 0. A drop updates the record and the timer; a rise is only
      // logged, and the record and timer are left as they were. Example: 120 → records 120, 80 →
      // records 80, 90 → logs only, 80 repeated past the timeout → returns true with a warning
      // instead of failing.
      bool rebuildComplete = false;
      if (p_ActualTotalCount == 0)
      {
        rebuildComplete = true;
      }
      else if (p_ActualTotalCount != m_LastDeletedTotalCount)
      {
        if (m_LastDeletedTotalCount == -1 || p_ActualTotalCount < m_LastDeletedTotalCount)
        {
          m_LastDeletedTotalCount = (int)p_ActualTotalCount;
          m_LastDeletedTotalCountDateTime = DateTime.UtcNow;
        }
        else
        {
          s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format("{0} remaining documents.", p_ActualTotalCount)));
        }
      }
      else if (DateTime.UtcNow - m_LastDeletedTotalCountDateTime > m_AldevelSettings.IndexingDeletedDocumentsPollingTimeout)
      {
        rebuildComplete = true;
        s_Logger.Warn(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format("Inactivity timeout expired. No documents were deleted in the allotted time ({0}).", m_AldevelSettings.IndexingDeletedDocumentsPollingTimeout)));
      }

      return rebuildComplete;
    }

    /// <summary>
    /// Validates if all the documents are committed.
    /// </summary>
    /// <param name="p_ActualTotalCount">The actual total count.</param>
    /// <param name="p_ExpectedTotalCount">The expected total count.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <returns></returns>
    private bool AreDocumentsCommitted(uint p_ActualTotalCount, uint p_ExpectedTotalCount, string p_SourceName)
    {
      bool rebuildComplete = false;
      // Example with 100 expected: 40 records 40, 70 records 70, 100 completes, 105 completes with
      // a warning, and 70 repeated past the timeout throws.
      if (p_ActualTotalCount == p_ExpectedTotalCount)
      {
        rebuildComplete = true;
      }
      else if (p_ActualTotalCount > p_ExpectedTotalCount)
      {
        rebuildComplete = true;
        s_Logger.Warn(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format(
            "Number of committed documents ({0}) is greater than the number of expected documents ({1}).", p_ActualTotalCount, p_ExpectedTotalCount)));
      }
      else if (p_ActualTotalCount != m_LastCommittedTotalCount)
      {
        // A lower count than the one recorded is only logged, and the timer keeps running from the
        // last rise.
        if (p_ActualTotalCount > m_LastCommittedTotalCount)
        {
          m_LastCommittedTotalCount = (int)p_ActualTotalCount;
          m_LastCommittedTotalCountDateTime = DateTime.UtcNow;
        }
        else
        {
          s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, string.Format("Committed documents: {0} / {1}", p_ActualTotalCount, p_ExpectedTotalCount)));
        }
      }
      else if (DateTime.UtcNow - m_LastCommittedTotalCountDateTime > m_AldevelSettings.IndexingCommittedDocumentsPollingTimeout)
      {
        // Unlike deleted-documents polling, a stalled committed count aborts the rebuild with an
        // exception instead of completing.
        throw new AldevelSearchProviderException(string.Format("Inactivity timeout expired. Not all documents were committed in the allotted time ({0}). Aborting the rebuild task.",
            m_AldevelSettings.IndexingCommittedDocumentsPollingTimeout));
      }

      return rebuildComplete;
    }

    /// <summary>
    /// Initializes the last total count.
    /// </summary>
    private void InitializeLastTotalCount()
    {
      // Called once per stop before polling, so counts from a previous rebuild never affect the
      // new comparisons.
      m_LastDeletedTotalCount = -1;
      m_LastCommittedTotalCount = -1;
      m_LastDeletedTotalCountDateTime = DateTime.MaxValue;
      m_LastCommittedTotalCountDateTime = DateTime.MaxValue;
    }

    /// <summary>
    /// Gets the name of the user.
    /// </summary>
    /// <returns></returns>
    private string GetSearchUserName()
    {
      // An empty or null SitecoreUsername falls back to the name of the account created from the
      // current user.
      return string.IsNullOrEmpty(m_Configuration.SitecoreUsername) ? m_AccountFactory.CreateAccountFromCurrentUser().Name : m_Configuration.SitecoreUsername;
    }

    /// <summary>
    /// Logs the information that uploads to Cloud or waits.
    /// </summary>
    /// <param name="p_IndexName">Name of the index.</param>
    /// <param name="p_SourceName">The index source name.</param>
    /// <param name="p_Message">The message.</param>
    private void LogInfoDocumentsValidation(string p_IndexName, string p_SourceName, string p_Message)
    {
      s_Logger.Info(LoggerUtilities.FormatRebuildTaskMessage(p_SourceName, p_Message));
      // Every message is reported as a running status of the Cloud phase, so it shows up in
      // rebuild status as well as the log.
      this.m_RebuildStatusReporter.ReportRebuildStatusUpdate(p_IndexName, RebuildPhase.Cloud, RebuildPhaseStatus.Running, p_Message);
    }
    #endregion
  }
}
