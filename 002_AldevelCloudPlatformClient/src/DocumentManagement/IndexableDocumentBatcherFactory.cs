using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using System;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Creates <see cref="IIndexableDocumentBatcher"/>.
  /// </summary>
  public class IndexableDocumentBatcherFactory : IIndexableDocumentBatcherFactory
  {
    /// <summary>
    /// Creates an <see cref="IIndexableDocumentBatcher"/>.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    /// <param name="p_HandleDocumentSentToIndex">The handler document sent to index action.</param>
    /// <returns>The indexable document batcher.</returns>
    public IIndexableDocumentBatcher CreateIndexableDocumentBatcher(ICloudPlatformClient p_CloudPlatformClient, Action<string> p_HandleDocumentSentToIndex)
    {
      // The arguments are checked here too, so a null fails before a batcher is built.
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_HandleDocumentSentToIndex, () => p_HandleDocumentSentToIndex);

      // It always uses the public constructor, which builds the default serializer, settings,
      // timer, batch factory and the shared critical exception handler.
      return new IndexableDocumentBatcher(p_CloudPlatformClient, p_HandleDocumentSentToIndex);
    }
  }
}
