using System.Security.AccessControl;
using Aldevel.CloudPlatformClient.DocumentManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Items;
using System.Threading;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
  /// <summary>
  /// Creates handlers for document adds and deletes, deletes by id, and security entity sets. Each
  /// handler is given a done event. The caller waits on that event, so the handler must signal it
  /// even when it fails, or the waiter blocks. The ordering id keeps operations on the same item in
  /// sequence. Add and delete handlers take the batcher, so their work goes through batching.
  /// Delete-by-id and security set handlers send through the client instead. ThreadHandlerContext
  /// is shared between handlers, so any state written to it must tolerate access from several
  /// threads. The delete handler does not take a client, unlike the other three.
  /// </summary>
  public interface IThreadHandlerFactory
  {
    /// <summary>
    /// Creates the add document thread handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <param name="p_CloudIndexableDocument">The cloud indexable item.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_DoneEvent">The done event.</param>
    /// <param name="p_ThreadHandlerContext"></param>
    /// <returns></returns>
    IThreadHandler CreateAddDocumentThreadHandler(ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocument p_CloudIndexableDocument,
      string p_SourceName, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher);

    /// <summary>
    /// Creates a delete document thread handler.
    /// </summary>
    /// <param name="p_CloudIndexableDocument">The cloud indexable item.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_DoneEvent">The done event.</param>
    /// <param name="p_ThreadHandlerContext"></param>
    /// <param name="p_IndexableDocumentBatcher"></param>
    /// <returns></returns>
    IThreadHandler CreateDeleteDocumentThreadHandler(ICloudIndexableDocument p_CloudIndexableDocument, string p_SourceName,
      ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext, IIndexableDocumentBatcher p_IndexableDocumentBatcher);

    /// <summary>
    /// Creates a delete by DocId thread handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <param name="p_SourceName">Name of the source.</param>
    /// <param name="p_DocumentId">DocumentId</param>
    /// <param name="p_OrderingId">The ordering Id.</param>
    /// <param name="p_DoneEvent">The done event.</param>
    /// <param name="p_ThreadHandlerContext"></param>
    /// <returns></returns>
    IThreadHandler CreateDeleteDocumentByIdThreadHandler(ICloudPlatformClient p_CloudPlatformClient, string p_SourceName,
      string p_DocumentId, long p_OrderingId, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext);
    
    /// <summary>
    /// Creates a set security entity set thread handler.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <param name="p_SecurityEntitySet">Security Entity Set.</param>
    /// <param name="p_DoneEvent">The done event.</param>
    /// <param name="p_ThreadHandlerContext"></param>
    /// <returns></returns>
    IThreadHandler CreateSetSecurityEntitySetThreadHandler(ICloudPlatformClient p_CloudPlatformClient, SecurityEntitySet p_SecurityEntitySet, string p_SecurityProviderName,
      long p_OrderingId, ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext);
  }
}
