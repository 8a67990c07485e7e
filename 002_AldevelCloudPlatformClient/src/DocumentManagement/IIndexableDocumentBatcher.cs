using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.ThreadPool;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Collects adds and deletes per source until they are sent. Documents that have been added are
  /// not guaranteed to be sent until ProcessUncommittedDocuments runs. Call it when a run finishes,
  /// or pending work may be dropped. The ordering id on deletes lets the receiver put operations in
  /// order. Setting the delete-children flag also removes the documents beneath the given id.
  /// </summary>
  public interface IIndexableDocumentBatcher
  {
    /// <summary>
    /// Add a document to the batch
    /// </summary>
    /// <param name="p_SourceName">The name of the source</param>
    /// <param name="p_CloudIndexableDocument">The ICloudIndexableDocument to add</param>
    /// <param name="p_ThreadHandlerContext">The related IThreadHandlerContext</param>
    void AddDocument(string p_SourceName, ICloudIndexableDocument p_CloudIndexableDocument, IThreadHandlerContext p_ThreadHandlerContext);

    /// <summary>
    /// Delete a document
    /// </summary>
    /// <param name="p_SourceName">The name of the source</param>
    /// <param name="p_DocumentId">The Id of the AldevelIndexableItem to delete</param>
    /// <param name="p_OrderingId">The ordering Id</param>
    /// <param name="p_DeleteChildren">Indicate if the associated children should be deleted as well</param>
    /// <param name="p_ThreadHandlerContext">The related IThreadHandlerContext</param>
    void DeleteDocument(string p_SourceName, string p_DocumentId, long p_OrderingId, bool p_DeleteChildren, IThreadHandlerContext p_ThreadHandlerContext);

    /// <summary>
    /// Processes the uncommitted documents.
    /// </summary>
    void ProcessUncommittedDocuments();
  }
}
