using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Configuration;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Turns repository items into cloud documents and keeps a cache of identity existence. Clear
  /// that cache whenever what it reflects may have changed, for example around a rebuild. The
  /// caller must not use the source item after the conversion, because the summary says its
  /// reference is set to null.
  /// </summary>
  public interface ICloudIndexableDocumentFactory
  {
    /// <summary>
    /// Clears the existence cache.
    /// </summary>
    void ClearIdentityExistenceCache();

    /// <summary>
    /// Creates a <see cref="ICloudIndexableDocument"/> from an <see cref="AldevelIndexableItem"/>.
    /// This instance sets <paramref name="p_Document"/> to <c>null</c>.
    /// </summary>
    /// <param name="p_Document">The source document <see cref="AldevelIndexableItem"/>.</param>
    /// <param name="p_Configuration">The index configuration</param>
    /// <param name="p_AldevelFieldMap">The <see cref="IAldevelFieldMap"/> instance to use for field names, value and type.</param>
    /// <returns>The <see cref="ICloudIndexableDocument"/>.</returns>
    ICloudIndexableDocument CreateCloudIndexableDocument(AldevelIndexableItem p_Document, AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap);
  }
}
