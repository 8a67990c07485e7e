using System.Threading;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread handler factory.
    /// </summary>
    public class ThreadHandlerFactory : IThreadHandlerFactory
    {
        #region Members

        /// <summary>
        /// The serializer.
        /// </summary>
        private readonly ISerializer m_Serializer;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="ThreadHandlerFactory"/> class using default components.
        /// </summary>
        public ThreadHandlerFactory()
            : this(new JsonSerializer())
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ThreadHandlerFactory"/> class.
        /// </summary>
        /// <param name="p_Serializer">An instance of the serializer to use.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_Serializer"/> is null.</exception>
        internal ThreadHandlerFactory(ISerializer p_Serializer)
        {
            // The serializer is passed only to SetSecurityEntitySetThreadHandler. The other
            // handlers created here do not take it.
            Precondition.NotNull(p_Serializer, () => p_Serializer);

            m_Serializer = p_Serializer;
        }

        #endregion

        #region IThreadHandlerFactory Methods

        /// <summary>
        /// Creates an AddDocumentThreadHandler.
        /// </summary>
        /// <param name="p_CloudPlatformClient">A cloud platform client.</param>
        /// <param name="p_CloudIndexableDocument">A cloud indexable document to add to the index.</param>
        /// <param name="p_SourceName">Name of the source to put the thread handler into</param>
        /// <param name="p_DoneEvent">A manual reset event that will be set when the thread is done.</param>
        /// <param name="p_ThreadHandlerContext">An instance of a <see cref="ThreadHandlerContext"/> object that will receive the result of the handler.</param>
        /// <param name="p_IndexableDocumentBatcher">The batcher used to parse document's data and rearrange it if needed</param>
        /// <returns>An instance of the correct IThreadHandler implementation.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudIndexableDocument"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_DoneEvent"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_ThreadHandlerContext"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_IndexableDocumentBatcher"/> is null.</exception>
        public IThreadHandler CreateAddDocumentThreadHandler(ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocument p_CloudIndexableDocument, string p_SourceName, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            Precondition.NotNull(p_CloudIndexableDocument, () => p_CloudIndexableDocument);
            // NotEmpty rejects both null and empty source names.
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
            Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
            Precondition.NotNull(p_IndexableDocumentBatcher, () => p_IndexableDocumentBatcher);

            // The fixed limit 2097152 equals 2 * 1024 * 1024, which is 2 MiB.
            return new AddDocumentThreadHandler(p_CloudPlatformClient, p_CloudIndexableDocument, p_SourceName, p_DoneEvent, p_ThreadHandlerContext, p_IndexableDocumentBatcher, 2097152L);
        }

        /// <summary>
        /// Creates a DeleteDocumentThreadHandler.
        /// </summary>
        /// <param name="p_CloudIndexableDocument">A cloud indexable document to add to the index.</param>
        /// <param name="p_SourceName">Name of the source to put the thread handler into</param>
        /// <param name="p_DoneEvent">A manual reset event that will be set when the thread is done.</param>
        /// <param name="p_ThreadHandlerContext">An instance of a <see cref="ThreadHandlerContext"/> object that will receive the result of the handler.</param>
        /// <param name="p_IndexableDocumentBatcher">The batcher used to parse document's data and rearrange it if needed</param>
        /// <returns>An instance of the correct IThreadHandler implementation.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudIndexableDocument"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_DoneEvent"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_ThreadHandlerContext"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_IndexableDocumentBatcher"/> is null.</exception>
        public IThreadHandler CreateDeleteDocumentThreadHandler(ICloudIndexableDocument p_CloudIndexableDocument, string p_SourceName, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher)
        {
            Precondition.NotNull(p_CloudIndexableDocument, () => p_CloudIndexableDocument);
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
            Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
            Precondition.NotNull(p_IndexableDocumentBatcher, () => p_IndexableDocumentBatcher);

            // Unlike the add and by-id handlers, this one is not given a cloud platform client.
            return new DeleteDocumentThreadHandler(p_CloudIndexableDocument, p_SourceName, p_DoneEvent, p_ThreadHandlerContext, p_IndexableDocumentBatcher);
        }

        /// <summary>
        /// Creates a DeleteDocumentByIdThreadHandler.
        /// </summary>
        /// <param name="p_CloudPlatformClient">A cloud platform client.</param>
        /// <param name="p_SourceName">Name of the source to put the thread handler into</param>
        /// <param name="p_DocumentId">A unique document identifier.</param>
        /// <param name="p_OrderingId">An identifier serving as an ordering mechanism.  For insertion (ASC) and deletion (DESC) ordering.</param>
        /// <param name="p_DoneEvent">A manual reset event that will be set when the thread is done.</param>
        /// <param name="p_ThreadHandlerContext">An instance of a <see cref="ThreadHandlerContext"/> object that will receive the result of the handler.</param>
        /// <returns>An instance of the correct IThreadHandler implementation.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SourceName"/> is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_DocumentId"/> is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_DoneEvent"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_ThreadHandlerContext"/> is null.</exception>
        public IThreadHandler CreateDeleteDocumentByIdThreadHandler(ICloudPlatformClient p_CloudPlatformClient, string p_SourceName, string p_DocumentId, long p_OrderingId, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            Precondition.NotEmpty(p_SourceName, () => p_SourceName);
            // The ordering id is not validated, so any long value, including zero or a negative
            // one, is passed through unchanged.
            Precondition.NotEmpty(p_DocumentId, () => p_DocumentId);
            Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
            Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);

            return new DeleteDocumentByIdThreadHandler(p_CloudPlatformClient, p_SourceName, p_DocumentId, p_OrderingId, p_DoneEvent, p_ThreadHandlerContext);
        }

        /// <summary>
        /// Creates a SetSecurityEntitySetThreadHandler.
        /// </summary>
        /// <param name="p_CloudPlatformClient">A cloud platform client.</param>
        /// <param name="p_Entities">An indexable list of security entities to add.</param>
        /// <param name="p_SecurityProviderName">Name of the security provider to put the thread handler into</param>
        /// <param name="p_OrderingId">An identifier serving as an ordering mechanism.  For insertion (ASC) and deletion (DESC) ordering.</param>
        /// <param name="p_DoneEvent">A manual reset event that will be set when the thread is done.</param>
        /// <param name="p_ThreadHandlerContext">An instance of a <see cref="ThreadHandlerContext"/> object that will receive the result of the handler.</param>
        /// <returns>An instance of the correct IThreadHandler implementation.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_CloudPlatformClient"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_Entities"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_SecurityProviderName"/> is null or empty.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_DoneEvent"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">If <paramref name="p_ThreadHandlerContext"/> is null.</exception>
        public IThreadHandler CreateSetSecurityEntitySetThreadHandler(ICloudPlatformClient p_CloudPlatformClient, SecurityEntitySet p_Entities, string p_SecurityProviderName, long p_OrderingId, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            Precondition.NotNull(p_Entities, () => p_Entities);
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
            Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
            Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);

            // This is the only handler that receives the factory's serializer.
            return new SetSecurityEntitySetThreadHandler(p_CloudPlatformClient, p_Entities, p_SecurityProviderName, p_OrderingId, p_DoneEvent, p_ThreadHandlerContext, m_Serializer);
        }

        #endregion
    }
}
