using Aldevel.CloudPlatformClientBase;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Creates an indexer tied to one client and one document factory. The indexer's identity cache
  /// lives in that factory, so clearing it through the indexer affects every other user of the same
  /// factory.
  /// </summary>
  public interface ICloudPlatformDocumentIndexerFactory
  {
    /// <summary>
    /// Creates a document indexer.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The <see cref="ICloudPlatformClient"/>.</param>
    /// <param name="p_CloudIndexableDocumentFactory">The <see cref="ICloudIndexableDocumentFactory"/>.</param>
    /// <returns>The <see cref="ICloudPlatformDocumentIndexer"/>.</returns>
    ICloudPlatformDocumentIndexer CreateDocumentIndexer(ICloudPlatformClient p_CloudPlatformClient, ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory);
  }
}
