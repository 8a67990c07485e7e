namespace Aldevel.Framework.Compression
{
  /// <summary>
  /// Gets the enum for compression methods.
  /// </summary>
  public enum CompressionMethod
  {
    /// <summary>
    /// GZip
    /// </summary>
    Gzip,

    /// <summary>
    /// Deflate
    /// </summary>
    Deflate,

    /// <summary>
    /// Deflate with Zlib
    /// </summary>
    DeflateZlib
  }
}
