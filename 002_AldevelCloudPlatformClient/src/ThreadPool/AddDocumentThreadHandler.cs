/*
 * Runs one document-add job on a worker thread. It prepares the document's compressed payload,
 * hands the document to a shared batcher, and then signals a wait handle so the caller knows the
 * job has finished. A payload at or above a size threshold is uploaded as a separate file and
 * referenced by that file's id. A smaller payload is embedded inline as Base64 text. Failures are
 * not rethrown: they are logged and recorded on the shared handler context, and the done event is
 * set in every case.
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class AddDocumentThreadHandler : IThreadHandler
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly ICloudIndexableDocument m_CloudIndexableDocument;
		private readonly string m_SourceName;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		private readonly IIndexableDocumentBatcher m_IndexableDocumentBatcher;
		/// <summary>
		/// Byte count compared against the compressed payload length. No precondition checks it, so
		/// a value of zero or below sends every non-null payload down the upload path.
		/// </summary>
		private readonly long m_LargeFileThreshold;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public AddDocumentThreadHandler(ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocument p_CloudIndexableDocument,
			string p_SourceName, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher, long p_LargeFileThreshold)
		{
			Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
			Precondition.NotNull(p_CloudIndexableDocument, () => p_CloudIndexableDocument);
			Precondition.NotEmpty(p_SourceName, () => p_SourceName);
			Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
			Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			Precondition.NotNull(p_IndexableDocumentBatcher, () => p_IndexableDocumentBatcher);
			m_CloudPlatformClient = p_CloudPlatformClient;
			m_CloudIndexableDocument = p_CloudIndexableDocument;
			m_SourceName = p_SourceName;
			m_DoneEvent = p_DoneEvent;
			m_ThreadHandlerContext = p_ThreadHandlerContext;
			m_IndexableDocumentBatcher = p_IndexableDocumentBatcher;
			m_LargeFileThreshold = p_LargeFileThreshold;
		}

		/// <summary>
		/// The p_ThreadContext argument is not read. The payload is prepared before AddDocument so
		/// that the batched document already carries either the file id or the Base64 data.
		/// </summary>
		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				ProcessCompressedBinaryData();
				m_IndexableDocumentBatcher.AddDocument(m_SourceName, m_CloudIndexableDocument, m_ThreadHandlerContext);
			}
			catch (Exception exception)
			{
				string errorMessage = string.Format("An error has occurred while trying to add the document {0}.", m_CloudIndexableDocument.DocumentId);
				s_Logger.Error(errorMessage, exception);
				m_ThreadHandlerContext.SetException(errorMessage, exception);
			}
			finally
			{
				// Set in finally so that a thread waiting on the event is released even when
				// preparation or batching throws; otherwise a waiter could block forever.
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}

		private void ProcessCompressedBinaryData()
		{
			s_Logger.TraceEntering("ProcessCompressedBinaryData");
			// A null payload leaves both CompressedBinaryDataFileId and CompressedBinaryData
			// untouched, so the document is batched without binary content being set here.
			if (m_CloudIndexableDocument.CompressedRawBinaryData != null)
			{
				long compressedDataSize = m_CloudIndexableDocument.CompressedRawBinaryData.Length;
				// The comparison is inclusive. With a threshold of 1,048,576, a payload of
				// 1,048,576 bytes is uploaded. A payload of 1,048,575 bytes is inlined, and Base64
				// turns it into 4 × 349,525 = 1,398,100 characters.
				if (compressedDataSize >= m_LargeFileThreshold)
				{
					// The FileId is written back to the document only after UploadFile returns. If
					// the upload throws, the document gets no file id and the catch in Process
					// handles the error.
					FileUploadInfo fileUploadInfo = m_CloudPlatformClient.GetFileUploadInfo();
					s_Logger.Info("Uploading file {0} ({1} bytes).", fileUploadInfo.FileId, compressedDataSize);
					m_CloudPlatformClient.UploadFile(fileUploadInfo.UploadUri, m_CloudIndexableDocument.CompressedRawBinaryData);
					m_CloudIndexableDocument.CompressedBinaryDataFileId = fileUploadInfo.FileId;
				}
				else
				{
					m_CloudIndexableDocument.CompressedBinaryData =
						Convert.ToBase64String(m_CloudIndexableDocument.CompressedRawBinaryData);
				}
			}
			s_Logger.TraceExiting("ProcessCompressedBinaryData");
		}
	}
}
