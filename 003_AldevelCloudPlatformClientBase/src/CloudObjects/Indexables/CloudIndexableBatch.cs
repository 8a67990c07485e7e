using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase.ThreadPool;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
	/// <summary>
	/// A batch used to update the index with a group of documents.
	/// </summary>
	public class CloudIndexableBatch : AbstractCloudObject, ICloudIndexableBatch
	{
		#region Fields
		/// <summary>
		/// The logger
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The id of the batch
		/// </summary>
		private readonly string m_Id;

		/// <summary>
		/// The lock for documents
		/// </summary>
		private readonly object m_DocumentsLock = new object();

		/// <summary>
		/// The thread's contexts that created this batch
		/// </summary>
		private readonly List<IThreadHandlerContext> m_ThreadHandlerContexts;

		/// <summary>
		/// The name of the add or update property
		/// </summary>
		public const string ADD_OR_UPDATE_PROPERTY = "AddOrUpdate";

		/// <summary>
		/// The name of the delete property
		/// </summary>
		public const string DELETE_PROPERTY = "Delete";

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public string Id
		{
			get { return m_Id; }
		}

		/// <summary>
		/// The list of documents to add or update.
		/// </summary>
		/// <value>
		/// The list of documents to add or update.
		/// </value>
		public virtual List<ICloudIndexableDocument> AddOrUpdate
		{
			// The list created here is kept and returned on later reads, so the Add and RemoveAll
			// calls in this class change the stored collection itself.
			get { return GetProperty(ADD_OR_UPDATE_PROPERTY, new List<ICloudIndexableDocument>(), true); }
		}

		/// <summary>
		/// The list of documents to delete.
		/// </summary>
		/// <value>
		/// The list of documents to delete.
		/// </value>
		public virtual List<ICloudDeleteDocument> Delete
		{
			// Same as AddOrUpdate: the list is created once on first read, and later changes act
			// on that same list.
			get { return GetProperty(DELETE_PROPERTY, new List<ICloudDeleteDocument>(), true); }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CloudIndexableBatch" /> class.
		/// </summary>
		public CloudIndexableBatch()
		{
			// Each batch gets a new GUID, so its id only tells batches apart in the log messages.
			m_Id = Guid.NewGuid().ToString();
			m_ThreadHandlerContexts = new List<IThreadHandlerContext>();
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		/// Determines whether this instance contained a document.
		/// Used to determine if the content was empty
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance contained a document; otherwise, <c>false</c>.
		/// </returns>
		public bool ContainsDocument
		{
			// Reads both lists without taking the documents lock, so a result taken during a
			// concurrent add can be out of date.
			get { return AddOrUpdate.Any() || Delete.Any(); }
		}

		/// <summary>
		/// Gets a value indicating whether this instance only content one add or update.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance only content one add or update; otherwise, <c>false</c>.
		/// </value>
		public bool OnlyContainsOneAddOrUpdate
		{
			// True only for exactly one add or update and no deletes; a batch with one of each
			// returns false.
			get { return AddOrUpdate.Count == 1 && Delete.Count == 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance only content one delete.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance only content one delete; otherwise, <c>false</c>.
		/// </value>
		public bool OnlyContainsOneDelete
		{
			get { return Delete.Count == 1 && AddOrUpdate.Count == 0; }
		}

		/// <summary>
		/// Gets the total count of item to add, update or delete
		/// </summary>
		/// <value>
		/// Total count of item to add, update or delete.
		/// </value>
		public int TotalCount
		{
			// After the duplicate removal, each document id is counted at most once across both
			// lists, ignoring case.
			get { return AddOrUpdate.Count + Delete.Count; }
		}

		/// <summary>
		/// Adds or updates the document.
		/// </summary>
		/// <param name="p_Document">The document.</param>
		public void AddOrUpdateDocument(ICloudIndexableDocument p_Document)
		{
			Precondition.NotNull(p_Document, () => p_Document);
			// The id is checked before the lock because it is the key used to remove older entries
			// for the same document.
			Precondition.NotEmpty(p_Document.DocumentId, () => p_Document.DocumentId);
			lock (m_DocumentsLock)
			{
				s_Logger.Debug("Adding document {0} to the batch ({1}) for addition.", p_Document.DocumentId, Id);
				// Older entries for this id are removed from both lists first, so the latest
				// request wins. For example, a delete followed by an add for "A" leaves only the
				// add.
				ClearExistingDocuments(p_Document.DocumentId);
				AddOrUpdate.Add(p_Document);
			}
		}

		/// <summary>
		/// Deletes the document.
		/// </summary>
		/// <param name="p_Document">The document.</param>
		public void DeleteDocument(ICloudDeleteDocument p_Document)
		{
			Precondition.NotNull(p_Document, () => p_Document);
			Precondition.NotEmpty(p_Document.DocumentId, () => p_Document.DocumentId);
			lock (m_DocumentsLock)
			{
				s_Logger.Debug("Adding document {0} to the batch ({1}) for deletion.", p_Document.DocumentId, Id);
				// A delete replaces any pending add or update for the same id, so the document is
				// never both sent and deleted in one batch.
				ClearExistingDocuments(p_Document.DocumentId);
				Delete.Add(p_Document);
			}
		}

		/// <summary>
		/// Adds a ThreadHandlerContext to the current batch
		/// </summary>
		/// <param name="p_ThreadHandlerContext">The HandlerContext.</param>
		public void AddThreadHandlerContext(IThreadHandlerContext p_ThreadHandlerContext)
		{
			Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			// This list is changed without the documents lock.
			m_ThreadHandlerContexts.Add(p_ThreadHandlerContext);
		}

		/// <summary>
		/// Sets an exception for all ThreadHandlerContext contained in this batch and traces the exception log message
		/// </summary>
		/// <param name="p_Exception">The exception.</param>
		public void SetThreadHandlerContextException(Exception p_Exception)
		{
			Precondition.NotNull(p_Exception, () => p_Exception);
			// Every registered context gets the same exception, so one failure marks every
			// document in the batch as failed.
			foreach (IThreadHandlerContext threadHandlerContext in m_ThreadHandlerContexts)
			{
				string exceptionLogMessage = string.Format("An error has occurred while trying to process the document {0}.", threadHandlerContext.ContextReference);
				s_Logger.Error(exceptionLogMessage);
				threadHandlerContext.SetException(exceptionLogMessage, p_Exception);
			}
		}

		/// <summary>
		/// Clears the existing documents, from the batch.
		/// </summary>
		/// <param name="p_DocumentId">The document id.</param>
		private void ClearExistingDocuments(string p_DocumentId)
		{
			// Must be called while m_DocumentsLock is held, because it changes both lists.
			AddOrUpdate.RemoveAll(document => StringUtilities.EqualsIgnoreCase(document.DocumentId, p_DocumentId));
			Delete.RemoveAll(document => StringUtilities.EqualsIgnoreCase(document.DocumentId, p_DocumentId));
		}

		#endregion Methods
	}
}
