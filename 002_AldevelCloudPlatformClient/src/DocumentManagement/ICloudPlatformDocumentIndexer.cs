using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.RepositoryItem;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Sends documents to the index between the start and stop rebuild signals. StartRebuild and
  /// StopRebuild should be paired for each context. Because pushes may wait in a queue, a document
  /// may still be unsent when PushDocument returns.
  /// </summary>
  public interface ICloudPlatformDocumentIndexer
  {
    /// <summary>
    /// Clears the identity existence cache.
    /// </summary>
    void ClearIdentityExistenceCache();

    /// <summary>
    /// Sends a signal to start the rebuild of the index.
    /// </summary>
    /// <param name="p_Context">A <see cref="RebuildContext"/> that encapsulates the different <see cref="AldevelIndexProperties"/> instances that were initialized by the caller before it reaches Aldevel.</param>
    void StartRebuild(RebuildContext p_Context);

    /// <summary>
    /// Sends a signal to stop the rebuild of the index.
    /// </summary>
    /// <param name="p_Context">A <see cref="RebuildContext"/> that encapsulates the different <see cref="AldevelIndexProperties"/> instances that were initialized by the caller before it reaches Aldevel.</param>
    void StopRebuild(RebuildContext p_Context);

    /// <summary>
    /// Push documents to Aldevel. The push of a document can be delayed using a wait queue.
    /// </summary>
    /// <param name="p_Document">The document to add.</param>
    /// <param name="p_DatabaseName">The name of the index database.</param>
    void PushDocument(AldevelIndexableItem p_Document, string p_DatabaseName);
  }
}
