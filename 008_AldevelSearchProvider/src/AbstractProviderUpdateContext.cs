using System;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;
using Aldevel.AbstractLayer.Communication.Index;
using Sitecore.ContentSearch.Linq.Common;
using System.Threading.Tasks;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Base class for implementing a Sitecore update context object.
    /// </summary>
    public abstract class AbstractProviderUpdateContext : IDisposable
    {
        #region Fields
        private readonly IIndexCommunication m_IndexCommunication;
        /// <summary>
        /// One logger is shared by all instances and is keyed to the declaring type, so subclasses
        /// log under this class name.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISearchIndexSummary m_IndexSummary;
        #endregion
        
        /// <summary>
        /// Gets or sets the commit policy executor.
        /// </summary>
        /// <value>
        /// The commit policy executor.
        /// </value>
        public ICommitPolicyExecutor CommitPolicyExecutor
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        ///The database.
        /// </value>
        protected String Database
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AbstractProviderUpdateContext"/> is parallel.
        /// </summary>
        /// <value>
        ///   <c>true</c> if parallel; otherwise, <c>false</c>.
        /// </value>
        public bool IsParallel { get; set; }

        /// <summary>
        /// Gets or sets the parallel options.
        /// </summary>
        /// <value>
        ///The parallel options.
        /// </value>
        public ParallelOptions ParallelOptions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractProviderUpdateContext"/> class.
        /// </summary>
        /// <param name="p_IndexSummary">The index summary.</param>
        /// <param name="p_Communication">The communication to the CES server.</param>
        public AbstractProviderUpdateContext(ISearchIndexSummary p_IndexSummary, IIndexCommunication p_Communication)
        {
            // Both dependencies must be non-null; every push, commit and dispose uses them without
            // checking again.
            s_Logger.TraceEntering("AbstractProviderUpdateContext");
            Precondition.NotNull(p_IndexSummary, () => p_IndexSummary);
            Precondition.NotNull(p_Communication, () => p_Communication);

            m_IndexSummary = p_IndexSummary;
            m_IndexCommunication = p_Communication;
            s_Logger.TraceExiting("AbstractProviderUpdateContext");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractProviderUpdateContext"/> class.
        /// </summary>
        /// <param name="p_IndexSummary">The index summary.</param>
        /// <param name="p_CommitPolicy">The commit policy.</param>
        /// <param name="p_CommitPolicyExecutor">The commit policy executor.</param>
        /// <param name="p_Communication">The communication to the CES server.</param>
        public AbstractProviderUpdateContext(ISearchIndexSummary p_IndexSummary, ICommitPolicy p_CommitPolicy, ICommitPolicyExecutor p_CommitPolicyExecutor, IIndexCommunication p_Communication)
        :this(p_IndexSummary, p_Communication)
        {
            s_Logger.TraceEntering("AbstractProviderUpdateContext");
            Precondition.NotNull(p_CommitPolicy, () => p_CommitPolicy);
            Precondition.NotNull(p_CommitPolicyExecutor, () => p_CommitPolicyExecutor);

            CommitPolicyExecutor = p_CommitPolicyExecutor;
            // The policy is registered on the executor passed in, so an executor shared by several
            // contexts collects one policy per context.
            CommitPolicyExecutor.AddCommitPolicy(p_CommitPolicy);
            s_Logger.TraceExiting("AbstractProviderUpdateContext");
        }

        /// <summary>
        /// Adds a document to the index based on the specified item.
        /// </summary>
        /// <param name="p_ItemToAdd">The item to add.</param>
        /// <param name="p_ExecutionContext">The execution context.</param>
        /// <exception cref="System.ArgumentNullException">p_Item</exception>
        public void AddDocument(object p_ItemToAdd, IExecutionContext p_ExecutionContext)
        {
            s_Logger.TraceEntering("AddDocument");
            Precondition.NotNull(p_ItemToAdd, () => p_ItemToAdd);
           
            // An item that is not a AldevelIndexableItem becomes null after the cast and is still
            // pushed; only a null argument is rejected.
            var aldevelIndexableItem = p_ItemToAdd as AldevelIndexableItem;
            // Database stays null unless a subclass sets it, and it is passed through unchanged
            // with every push.
            m_IndexCommunication.PushDocument(aldevelIndexableItem, Database);
            s_Logger.TraceExiting("AddDocument");
        }

        /// <summary>
        /// Commits this instance.
        /// </summary>
        public void Commit()
        {
            s_Logger.TraceEntering("Commit");
            m_IndexCommunication.Commit();
            s_Logger.TraceExiting("Commit");
        }

        /// <summary>
        /// Deletes a document from the index based on the specified unique id.
        /// </summary>
        /// <param name="p_ID">The unique id.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if ID is null.</exception>
        public void Delete(IIndexableUniqueId p_ID)
        {
            s_Logger.TraceEntering("Delete");
            Precondition.NotNull(p_ID, () => p_ID);

            // A delete is sent as a push with IsDeletedItem set, carrying only identifiers. In
            // this overload, Id comes from the group id and UniqueId from the unique id value.
            AldevelIndexableItem p_EmptyItemWithUriAndID = new AldevelIndexableItem
            {
                IsDeletedItem = true,
                Id = p_ID.GroupId.Value.ToString(),
                UniqueId = p_ID.Value.ToString()
            };
            m_IndexCommunication.PushDocument(p_EmptyItemWithUriAndID, Database);
            s_Logger.TraceExiting("Delete");
        }

        /// <summary>
        /// Deletes a document from the index based on the specified ID.
        /// </summary>
        /// <param name="p_ID">The unique id.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if ID is null.</exception>
        public void Delete(IIndexableId p_ID)
        {
            s_Logger.TraceEntering("Delete");
            Precondition.NotNull(p_ID, () => p_ID);

            // This form sets only Id, so any other document matched by UniqueId is left untouched.
            AldevelIndexableItem p_EmptyItemWithUriAndID = new AldevelIndexableItem
            {
                IsDeletedItem = true,
                Id = p_ID.Value.ToString()
            };
            m_IndexCommunication.PushDocument(p_EmptyItemWithUriAndID, Database);
            s_Logger.TraceExiting("Delete");
        }

        /// <summary>
        /// Deletes the document with the specified Uri from the index.
        /// </summary>
        /// <param name="p_Uri">The URI id</param>
        public void Delete(string p_Uri)
        {
            s_Logger.TraceEntering("Delete");
            Precondition.NotEmpty(p_Uri, () => p_Uri);

            // This form sets only Uri, for a deletion keyed by URI and not by id.
            AldevelIndexableItem p_ItemWithUri = new AldevelIndexableItem
            {
                IsDeletedItem = true,
                Uri = p_Uri
            };
            m_IndexCommunication.PushDocument(p_ItemWithUri, Database);
            s_Logger.TraceExiting("Delete");
        }

        /// <summary>
        /// Performs any additional processing before this instance is disposed.
        /// </summary>
        public void Dispose()
        {
            s_Logger.TraceEntering("Dispose");
            // The timestamp is written before the commit, so it is set even if the commit or the
            // dispose afterward throws.
            m_IndexSummary.LastUpdated = DateTime.UtcNow;
            // The commit happens inside Dispose, so pending pushes are flushed before the
            // communication is closed. Calling Dispose twice commits and disposes again.
            Commit();
            m_IndexCommunication.Dispose();
            s_Logger.TraceExiting("Dispose");
        }

        /// <summary>
        /// Optimize is explicitly not supported.
        /// </summary>
        public void Optimize()
        {
            // Optimize does nothing apart from tracing, so callers cannot use it to change the
            // index.
            s_Logger.TraceEntering("Optimize");
            // Optimize is explicitly not supported.
            s_Logger.TraceExiting("Optimize");
        }

        /// <summary>
        /// Updates a document in the index based on the specified item.
        /// </summary>
        /// <param name="p_ItemToUpdate">The item to update.</param>
        /// <param name="p_CriteriaForUpdate">The criteria for the update.</param>
        /// <param name="p_ExecutionContext">The execution context.</param>
        /// <exception cref="System.ArgumentNullException">Item</exception>
        public void UpdateDocument(object p_ItemToUpdate, object p_CriteriaForUpdate, IExecutionContext p_ExecutionContext)
        {
            s_Logger.TraceEntering("UpdateDocument");
            Precondition.NotNull(p_ItemToUpdate, () => p_ItemToUpdate);

            // An update is sent exactly like an add, as a push of the whole item.
            // p_CriteriaForUpdate and the execution context are not used.
            var aldevelIndexableItem = p_ItemToUpdate as AldevelIndexableItem;
            m_IndexCommunication.PushDocument(aldevelIndexableItem, Database);
            s_Logger.TraceExiting("UpdateDocument");
        }
    }
}
