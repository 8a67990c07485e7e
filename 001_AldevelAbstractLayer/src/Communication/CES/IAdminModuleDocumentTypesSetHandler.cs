namespace Aldevel.AbstractLayer.Communication.CES
{
  /// <summary>
  /// Interface that defines the behavior to update document types.
  /// </summary>
  public interface IAdminModuleDocumentTypesSetHandler
  {
    /// <summary>
    /// Updates the document types.
    /// </summary>
    void Update();
  }
}
