/*
 * Queues a document deletion on the shared batcher from a worker thread, taking the id and
 * ordering id from the given document. Before queuing, it parses the document id to decide whether
 * the batcher may use a previously created operation. Ids that parse with a language or a version
 * part count as versioned and turn that option off. Exceptions, including any thrown while parsing
 * the id, are logged and recorded on the context, and the done event is set in finally.
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class DeleteDocumentThreadHandler : IThreadHandler
	{
		private readonly ICloudIndexableDocument m_CloudIndexableDocument;
		private readonly string m_SourceName;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		private readonly IIndexableDocumentBatcher m_IndexableDocumentBatcher;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public DeleteDocumentThreadHandler(ICloudIndexableDocument p_CloudIndexableDocument, string p_SourceName,
			ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher)
		{
			Precondition.NotNull(p_CloudIndexableDocument, () => p_CloudIndexableDocument);
			Precondition.NotEmpty(p_SourceName, () => p_SourceName);
			Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
			Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			Precondition.NotNull(p_IndexableDocumentBatcher, () => p_IndexableDocumentBatcher);
			m_CloudIndexableDocument = p_CloudIndexableDocument;
			m_SourceName = p_SourceName;
			m_DoneEvent = p_DoneEvent;
			m_ThreadHandlerContext = p_ThreadHandlerContext;
			m_IndexableDocumentBatcher = p_IndexableDocumentBatcher;
		}

		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				// For example, an id that parses with neither a language nor a version makes
				// IsVersionedUri return false, so true is passed to DeleteDocument.
				bool allowPreviouslyCreatedOperation = !IsVersionedUri(m_CloudIndexableDocument.DocumentId);
				m_IndexableDocumentBatcher.DeleteDocument(m_SourceName, m_CloudIndexableDocument.DocumentId, m_CloudIndexableDocument.OrderingId, allowPreviouslyCreatedOperation, m_ThreadHandlerContext);
			}
			catch (Exception exception)
			{
				string errorMessage = string.Format("An error has occurred while trying to delete the document {0}.", m_CloudIndexableDocument.DocumentId);
				s_Logger.Error(errorMessage, exception);
				m_ThreadHandlerContext.SetException(errorMessage, exception);
			}
			finally
			{
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}

		/// <summary>
		/// Returns true when the parsed id has a language, or when it has no language but has a
		/// version. It returns false only when both are null. A new DatabaseWrapper is created on
		/// every call to construct the AldevelId.
		/// </summary>
		private bool IsVersionedUri(string p_Uri)
		{
			AldevelId id = new AldevelId(p_Uri, new DatabaseWrapper("dummy"));
			if (id.Language == null)
			{
				return id.Version != null;
			}
			return true;
		}
	}
}
