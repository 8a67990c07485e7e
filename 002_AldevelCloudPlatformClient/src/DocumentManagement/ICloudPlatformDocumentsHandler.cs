using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Adds and removes documents per source, bracketed by the rebuild signals. Callers should send
  /// StartRebuild before any adds that belong to that rebuild, and StopRebuild after the last one.
  /// The document id identifies the item inside the named source, so the same id in two sources
  /// refers to separate entries. DeleteDocument also takes the endpoint configuration factory that
  /// its documentation does not list. Its field name translator converts names before the delete.
  /// </summary>
  public interface ICloudPlatformDocumentsHandler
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
    /// Sends a signal to add a document to the index.
    /// </summary>
    /// <param name="p_Document">The document to add.</param>
    /// <param name="p_SourceName">The source name the document is being added to.</param>
    /// <param name="p_DocumentId">The docid of the <see cref="AldevelIndexableItem"/>.</param>
    void AddDocument(AldevelIndexableItem p_Document, string p_SourceName, string p_DocumentId);

    /// <summary>
    /// Sends a signal to remove a document from the index.
    /// </summary>
    /// <param name="p_Document">The document to remove.</param>
    /// <param name="p_SourceName">The source name to remove the document from.</param>
    /// <param name="p_DocumentId">The docid of the <see cref="AldevelIndexableItem"/>.</param>
    /// <param name="p_FieldNameTranslator">The strategy to use to translate field names.</param>
    void DeleteDocument(AldevelIndexableItem p_Document, string p_SourceName, string p_DocumentId, IFieldNameTranslator p_FieldNameTranslator, IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory);
  }
}
