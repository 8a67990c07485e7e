/*
 * Deletes one document by id on a worker thread, calling the cloud platform client directly rather
 * than going through a batcher. Errors are logged and stored on the shared handler context instead
 * of propagating. The done event is always set so that the waiting caller can continue.
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class DeleteDocumentByIdThreadHandler : IThreadHandler
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly string m_SourceName;
		private readonly string m_DocumentId;
		/// <summary>
		/// Passed unchanged to DeleteDocument. Any long value is accepted here, including zero or a
		/// negative number.
		/// </summary>
		private readonly long m_OrderingId;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public DeleteDocumentByIdThreadHandler(ICloudPlatformClient p_CloudPlatformClient, string p_SourceName,
			string p_DocumentId, long p_OrderingId, ManualResetEvent p_DoneEvent,
			ThreadHandlerContext p_ThreadHandlerContext)
		{
			Framework.CNL.Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
			Framework.CNL.Precondition.NotEmpty(p_SourceName, () => p_SourceName);
			Framework.CNL.Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);
			Framework.CNL.Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
			Framework.CNL.Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			m_CloudPlatformClient = p_CloudPlatformClient;
			m_SourceName = p_SourceName;
			m_DocumentId = p_DocumentId;
			m_OrderingId = p_OrderingId;
			m_DoneEvent = p_DoneEvent;
			m_ThreadHandlerContext = p_ThreadHandlerContext;
		}

		/// <summary>
		/// The p_ThreadContext argument is unused; all inputs come from the constructor.
		/// </summary>
		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				m_CloudPlatformClient.DeleteDocument(m_SourceName, m_DocumentId, m_OrderingId);
			}
			catch (Exception exception)
			{
				string errorMessage = string.Format("An error has occurred while trying to delete the document {0}.", m_DocumentId);
				s_Logger.Error(errorMessage, exception);
				m_ThreadHandlerContext.SetException(errorMessage, exception);
			}
			finally
			{
				// Released in finally so that waiters resume whether or not the delete call threw.
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}
	}
}
