using System;
using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Creates a batcher for one client. The callback receives a string each time documents reach the
  /// index. It may run on worker threads, so it must tolerate concurrent calls.
  /// </summary>
  public interface IIndexableDocumentBatcherFactory
  {
    /// <summary>
    /// Creates a <see cref="IIndexableDocumentBatcher"/> object.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The <see cref="ICloudPlatformClient"/> object.</param>
    /// <param name="p_HandleDocumentSentToIndex">The <see cref="Action{T}"/> triggered when the documents are sent to the index.</param>
    /// <returns>The <see cref="IIndexableDocumentBatcher"/> object.</returns>
    IIndexableDocumentBatcher CreateIndexableDocumentBatcher(ICloudPlatformClient p_CloudPlatformClient, Action<string> p_HandleDocumentSentToIndex);
  }
}
