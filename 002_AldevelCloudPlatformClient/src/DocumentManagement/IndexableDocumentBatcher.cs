using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.ThreadPool;
using Aldevel.Framework;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Connection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Handles document state into a batch.
  /// </summary>
  public class IndexableDocumentBatcher : IIndexableDocumentBatcher
  {
    /// <summary>
    /// Represents the logger.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Represents the platform client.
    /// </summary>
    private readonly ICloudPlatformClient m_CloudPlatformClient;
    /// <summary>
    /// Represents the handle document sent to index action.
    /// </summary>
    private readonly Action<string> m_HandleDocumentSentToIndex;
    /// <summary>
    /// Represents the lock object.
    /// </summary>
    private readonly object m_Lock = new object();
    /// <summary>
    /// Represents the serializer.
    /// </summary>
    private readonly ISerializer m_Serializer;
    /// <summary>
    /// Represents the settings.
    /// </summary>
    private readonly IAldevelSettings m_AldevelSettings;
    /// <summary>
    /// Represents the timer.
    /// </summary>
    private readonly ITickTimer m_Timer;
    /// <summary>
    /// Represents the cloud indexable batch factory.
    /// </summary>
    private readonly ICloudIndexableBatchFactory m_CloudIndexableBatchFactory;
    /// <summary>
    /// Represents the critical exception handler.
    /// </summary>
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
    /// <summary>
    /// Represents the source name.
    /// </summary>
    private string m_SourceName;
    /// <summary>
    /// Represents the current batch that is used from the batcher.
    /// </summary>
    private ICloudIndexableBatch m_Batch;
    /// <summary>
    /// Determines if the batch timer is initialized.
    /// </summary>
    private bool m_BatchTimeoutInitialized;

    /// <summary>
    /// Initializes a new instance of the <see cref="IndexableDocumentBatcher"/> class.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The platform client.</param>
    /// <param name="p_HandleDocumentSentToIndex">The handle document sent to index action.</param>
    [ExcludeFromCodeCoverage]
    public IndexableDocumentBatcher(ICloudPlatformClient p_CloudPlatformClient, Action<string> p_HandleDocumentSentToIndex) : this(p_CloudPlatformClient, p_HandleDocumentSentToIndex, new JsonSerializer(), new AldevelSettings(new SettingsWrapper()), new TickTimerFactory(), new CloudIndexableBatchFactory(), CriticalExceptionHandler.Instance)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IndexableDocumentBatcher"/> class.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The platform client.</param>
    /// <param name="p_HandleDocumentSentToIndex">The handle document sent to index action.</param>
    /// <param name="p_Serializer">The serializer.</param>
    /// <param name="p_AldevelSettings">The settings.</param>
    /// <param name="p_TickTimerFactory">The tick timer.</param>
    /// <param name="p_CloudIndexableBatchFactory">The cloud indexable batch factory.</param>
    /// <param name="p_CriticalExceptionHandler">The critical exception handler.</param>
    internal IndexableDocumentBatcher(ICloudPlatformClient p_CloudPlatformClient, Action<string> p_HandleDocumentSentToIndex, ISerializer p_Serializer, IAldevelSettings p_AldevelSettings, ITickTimerFactory p_TickTimerFactory, ICloudIndexableBatchFactory p_CloudIndexableBatchFactory, ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_HandleDocumentSentToIndex, () => p_HandleDocumentSentToIndex);
      Precondition.NotNull(p_Serializer, () => p_Serializer);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_TickTimerFactory, () => p_TickTimerFactory);
      Precondition.NotNull(p_CloudIndexableBatchFactory, () => p_CloudIndexableBatchFactory);
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);

      m_CloudPlatformClient = p_CloudPlatformClient;
      m_HandleDocumentSentToIndex = p_HandleDocumentSentToIndex;
      m_Serializer = p_Serializer;
      m_AldevelSettings = p_AldevelSettings;
      m_CloudIndexableBatchFactory = p_CloudIndexableBatchFactory;
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
      m_Timer = p_TickTimerFactory.CreateTickTimer(TimerCallback);
      m_Batch = m_CloudIndexableBatchFactory.CreateBatch();

      m_CriticalExceptionHandler.RegisterErrorMessage("DOCUMENT_LIMIT_EXCEEDED", "License document limit exceeded. Indexing operations are disabled.");
    }

    /// <summary>
    /// Adds an <see cref="ICloudIndexableDocument"/> to the batch to be committed.
    /// </summary>
    /// <param name="p_SourceName">The associated source name of the document.</param>
    /// <param name="p_CloudIndexableDocument">The document.</param>
    /// <param name="p_ThreadHandlerContext">The thread handler context.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    /// <exception cref="HttpClientException">Amalgam returns an error.</exception>
    public void AddDocument(string p_SourceName, ICloudIndexableDocument p_CloudIndexableDocument, IThreadHandlerContext p_ThreadHandlerContext)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotNull(p_CloudIndexableDocument, () => p_CloudIndexableDocument);
      Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);

      // A change of source flushes the pending batch before the new source name is recorded, so a
      // batch never mixes documents from two sources.
      ProcessBatchOnDifferentSource(p_SourceName);

      lock (m_Lock)
      {
        // The name is set under the lock with the batch edit, so a timer commit takes the batch and
        // its source name together.
        // The lock guards the swap and edit of the batch field, so a timer commit running at
        // the same time never sees a batch half replaced.
        m_SourceName = p_SourceName;
        m_Batch.AddOrUpdateDocument(p_CloudIndexableDocument);
        m_Batch.AddThreadHandlerContext(p_ThreadHandlerContext);
      }

      // It may commit at once when a size limit is reached, or start the timeout timer for the
      // first pending change.
      ValidateBatch();
    }

    /// <summary>
    /// Deletes an <see cref="ICloudIndexableDocument"/> to the batch to be committed.
    /// </summary>
    /// <param name="p_SourceName">The associated source name of the document.</param>
    /// <param name="p_DocumentId">The document id.</param>
    /// <param name="p_OrderingId">The order id.</param>
    /// <param name="p_DeleteChildren">Determines if we delete the children too.</param>
    /// <param name="p_ThreadHandlerContext">The thread handler context.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    /// <exception cref="HttpClientException">Amalgam returns an error.</exception>
    public void DeleteDocument(string p_SourceName, string p_DocumentId, long p_OrderingId, bool p_DeleteChildren, IThreadHandlerContext p_ThreadHandlerContext)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);
      Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);

      ProcessBatchOnDifferentSource(p_SourceName);

      // The ordering id is passed with the delete so the platform can order it against other
      // operations on the same document.
      ICloudDeleteDocument cloudDeleteDocument = new CloudDeleteDocument(p_DocumentId, p_OrderingId, p_DeleteChildren);

      lock (m_Lock)
      {
        m_SourceName = p_SourceName;
        m_Batch.DeleteDocument(cloudDeleteDocument);
        m_Batch.AddThreadHandlerContext(p_ThreadHandlerContext);
      }

      ValidateBatch();
    }

    /// <summary>
    /// Process uncommitted documents. This should be called to flush the batch.
    /// </summary>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    /// <exception cref="HttpClientException">Amalgam returns an error.</exception>
    public void ProcessUncommittedDocuments()
    {
      // The timer is stopped first so a timeout commit does not fire for the batch that is about
      // to be flushed.
      StopTimer();

      // A flush always throws on failure, so callers of AddDocument, DeleteDocument and this
      // method see the error.
      CommitBatch(GetAndRenewBatch(), true);
    }

    /// <summary>
    /// Processes the batch on a different source.
    /// </summary>
    /// <param name="p_SourceName">The associated source name of the document.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    /// <exception cref="HttpClientException">Amalgam returns an error.</exception>
    private void ProcessBatchOnDifferentSource(string p_SourceName)
    {
      // An empty stored name means nothing has been queued yet, so the first document never
      // triggers a flush. The comparison ignores case, so "Web" and "web" share a batch.
      if (!string.IsNullOrEmpty(m_SourceName) && !StringUtilities.EqualsIgnoreCase(m_SourceName, p_SourceName))
      {
        ProcessUncommittedDocuments();
      }
    }

    /// <summary>
    /// The timeout timer callback.
    /// It is invoked by the timeout timer when the given delay is past.
    /// </summary>
    /// <param name="p_State">Optional state parameter. Will be <c>null</c> here.</param>
    private void TimerCallback(object p_State)
    {
      // The timer runs with no caller to catch an error, so failures are only recorded on the
      // thread handler contexts.
      ICloudIndexableBatch batch;
      string sourceName;

      lock (m_Lock)
      {
        sourceName = m_SourceName;
        batch = GetAndRenewBatch();
      }

      CommitBatch(batch, sourceName, false);
    }

    /// <summary>
    /// Resets the timer.
    /// </summary>
    private void ResetTimer()
    {
      s_Logger.Debug("Document batch timer reset for source {0}.", m_SourceName);

      // It arms a single trigger after the configured timeout, and ValidateBatch only calls it
      // while no timer is pending.
      m_Timer.TriggerAfter(m_AldevelSettings.IndexingBatchTimeout);

      m_BatchTimeoutInitialized = true;
    }

    /// <summary>
    /// Stops the timer.
    /// </summary>
    private void StopTimer()
    {
      s_Logger.Debug("Document batch timer stopped for source {0}.", m_SourceName);

      m_Timer.Stop();

      m_BatchTimeoutInitialized = false;
    }

    /// <summary>
    /// Gets the current batch then put a new batch in the internal batch field.
    /// </summary>
    /// <returns>The current batch stored in the internal batch.</returns>
    private ICloudIndexableBatch GetAndRenewBatch()
    {
      ICloudIndexableBatch batch;

      lock (m_Lock)
      {
        batch = m_Batch;
        // A fresh batch is put in place before the old one is sent, so new documents can queue
        // while the upload runs.
        m_Batch = m_CloudIndexableBatchFactory.CreateBatch();
        // Clearing the flag makes the next add or delete start a new timeout for the new batch.
        m_BatchTimeoutInitialized = false;
      }

      return batch;
    }

    /// <summary>
    /// Validates if the batch size isn't over the limit size.
    /// </summary>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    /// <exception cref="HttpClientException">Amalgam returns an error.</exception>
    private void ValidateBatch()
    {
      // Either limit is enough. For example, with an add limit of 100, the 100th added document
      // commits the batch even if no deletes are queued.
      if (m_Batch.AddOrUpdate.Count >= m_AldevelSettings.IndexingAddDocumentBatchSize || m_Batch.Delete.Count >= m_AldevelSettings.IndexingDeleteDocumentBatchSize)
      {
        CommitBatch(GetAndRenewBatch(), true);
        // The timer is not restarted here, because the next document re-arms it through the
        // cleared flag.
        return;
      }

      if (!m_BatchTimeoutInitialized)
      {
        ResetTimer();
      }
    }

    /// <summary>
    /// Commits the batch of the current source.
    /// </summary>
    /// <param name="p_CloudIndexableBatch">The batch to commit.</param>
    /// <param name="p_ThrowException">Determines if we throw an exception when there is an error.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    private void CommitBatch(ICloudIndexableBatch p_CloudIndexableBatch, bool p_ThrowException)
    {
      CommitBatch(p_CloudIndexableBatch, m_SourceName, p_ThrowException);
    }

    /// <summary>
    /// Commits the batch to the given source.
    /// </summary>
    /// <param name="p_CloudIndexableBatch">The batch to commit.</param>
    /// <param name="p_SourceName">The source name of the batch.</param>
    /// <param name="p_ThrowException">Determines if we throw an exception when there is an error.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    private void CommitBatch(ICloudIndexableBatch p_CloudIndexableBatch, string p_SourceName, bool p_ThrowException)
    {
      s_Logger.Debug("Committing document batch for source {0}.", p_SourceName);

      try
      {
        // An empty batch skips the upload, but the loop below still runs and finds nothing to
        // report.
        if (p_CloudIndexableBatch.ContainsDocument)
        {
          // The document-limit delay is checked before the batch is serialized and again before it
          // is sent, because the upload can take long enough for the state to change.
          ValidateCriticalExceptions();

          byte[] batchFileData = GetBatchData(p_CloudIndexableBatch);

          FileUploadInfo fileUploadInfo = m_CloudPlatformClient.GetFileUploadInfo();

          LogBatchInformation(batchFileData.Length, p_CloudIndexableBatch);

          // The file is uploaded to the returned URI first, and only then is the platform told to
          // process it for the source.
          m_CloudPlatformClient.UploadFile(fileUploadInfo.UploadUri, batchFileData);

          ValidateCriticalExceptions();

          m_CloudPlatformClient.SendDocumentBatch(p_SourceName, fileUploadInfo);
        }

        // The callback runs only after a successful send, so documents of a failed batch are never
        // reported as sent.
        foreach (ICloudIndexableDocument cloudIndexableDocument in p_CloudIndexableBatch.AddOrUpdate)
        {
          m_HandleDocumentSentToIndex.Invoke(cloudIndexableDocument.DocumentId);
        }
      }
      catch (HttpClientException httpClientException)
      {
        Exception exceptionToUse = httpClientException;

        if (IsDocumentLimitExceededException(httpClientException)) 
        {
          try
          {
            // The handler may rethrow its own exception, such as one for the disabled state, and
            // that exception then replaces the HTTP error as the cause.
            m_CriticalExceptionHandler.HandleException(httpClientException, "DOCUMENT_LIMIT_EXCEEDED");
          }
          catch (Exception exception)
          {
            exceptionToUse = exception;
          }
        }

        HandleBatchAbortException(p_CloudIndexableBatch, exceptionToUse, p_ThrowException);
      }
      catch (Exception exception)
      {
        HandleBatchAbortException(p_CloudIndexableBatch, exception, p_ThrowException);
      }
    }

    /// <summary>
    /// Handles the batch abort exception.
    /// </summary>
    /// <param name="p_CloudIndexableBatch">The batch.</param>
    /// <param name="p_Exception">The exception.</param>
    /// <param name="p_ThrowException">Determines if we throw the exception.</param>
    /// <exception cref="BatchAbortedException">There is an exception during the batch processing.</exception>
    private void HandleBatchAbortException(ICloudIndexableBatch p_CloudIndexableBatch, Exception p_Exception, bool p_ThrowException)
    {
      // Every thread context that added to this batch receives the failure, even when nothing is
      // thrown to the caller.
      p_CloudIndexableBatch.SetThreadHandlerContextException(p_Exception);

      if (p_ThrowException)
      {
        // The original exception is kept as the inner exception.
        throw new BatchAbortedException("An error has occurred while sending a batch.", p_Exception);
      }
    }

    /// <summary>
    /// Log batch information.
    /// </summary>
    /// <param name="p_BatchSize">The batch size.</param>
    /// <param name="p_Batch">The batch.</param>
    private void LogBatchInformation(int p_BatchSize, ICloudIndexableBatch p_Batch)
    {
      s_Logger.Info("Uploading document batch ({0}) file to {1} ({2} bytes) ({3} AddOrUpdate documents and {4} Delete documents).", p_Batch.Id, m_SourceName, p_BatchSize, p_Batch.AddOrUpdate.Count, p_Batch.Delete.Count);
      // This lists every document id, so the message grows with the batch size.
      s_Logger.Debug("Batch ({0}) content:\nAddOrUpdate => [{1}]\nDelete => [{2}]", p_Batch.Id, string.Join(",", p_Batch.AddOrUpdate.Select(entry => entry.DocumentId)), string.Join(",", p_Batch.Delete.Select(entry => entry.DocumentId)));
    }

    /// <summary>
    /// Get the indexable batch data.
    /// </summary>
    /// <param name="p_Batch">The indexable batch.</param>
    /// <returns>Byte Array of the file to write.</returns>
    private byte[] GetBatchData(ICloudIndexableBatch p_Batch)
    {
      string serializedBatch = m_Serializer.SerializeToString(p_Batch);

      // The serialized batch is encoded as UTF-8 before upload, so the logged byte count is the
      // encoded size, not the string length.
      using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(serializedBatch)))
      {
        return stream.ConvertToArray();
      }
    }

    /// <summary>
    /// Determines if the exception is a document limit exceeded.
    /// </summary>
    /// <param name="p_Exception">The exception.</param>
    /// <returns>True is is limit exceeded, else false.</returns>
    private bool IsDocumentLimitExceededException(HttpClientException p_Exception)
    {
      // The body's error code is compared exactly, including case, with the key registered in the
      // constructor.
      return p_Exception.GetResponseBodyObject().ErrorCode == "DOCUMENT_LIMIT_EXCEEDED";
    }

    /// <summary>
    /// Validate if we can commit the batch.
    /// </summary>
    private void ValidateCriticalExceptions()
    {
      // All checks and registrations share the key "DOCUMENT_LIMIT_EXCEEDED", so it must stay the
      // same in all four places.
      m_CriticalExceptionHandler.ValidateDelay("DOCUMENT_LIMIT_EXCEEDED");
    }
  }
}
