namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Defines the names of the connector metadata.
  /// </summary>
  public static class ConnectorMetadataNames
  {
    /// <summary>
    /// Metadata names all use the aldevel_connector_ prefix, so they do not collide with Sitecore
    /// field names.
    /// </summary>
    public const string BINARY_DATA_MIME_TYPE = "aldevel_connector_BinaryDataMimeType";
    public const string CLICKABLE_URI = "aldevel_connector_ClickableUri";
    public const string FILE_TYPE = "aldevel_connector_FileType";
    public const string HAS_BINARY_DATA = "aldevel_connector_HasBinaryData";
    public const string PATH = "aldevel_connector_path";
    public const string PRINTABLE_PATH = "aldevel_connector_PrintablePath";
    public const string TITLE = "aldevel_connector_Title";
  }
}
