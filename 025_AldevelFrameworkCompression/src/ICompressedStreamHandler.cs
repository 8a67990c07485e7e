using System.IO;
using System.IO.Compression;

namespace Aldevel.Framework.Compression
{
  /// <summary>
  /// Defines the contract for a synchronous provider of compression.
  /// </summary>
  public interface ICompressedStreamHandler
  {
    /// <summary>
    /// Compresses a stream.
    /// </summary>
    /// <param name="p_Input">The stream to compress.</param>
    /// <param name="p_CompressionMethod">The compression method to use.</param>
    /// <returns>The compressed contents.</returns>
    Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod);

    /// <summary>
    /// Compresses a stream.
    /// </summary>
    /// <param name="p_Input">The stream to compress.</param>
    /// <param name="p_CompressionMethod">The compression method to use.</param>
    /// <param name="p_CompressionLevel">The compression level to use.</param>
    /// <returns>The compressed contents.</returns>
    Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod, CompressionLevel p_CompressionLevel);

    /// <summary>
    /// Decompresses a stream.
    /// </summary>
    /// <param name="p_Input">The stream to decompress.</param>
    /// <param name="p_CompressionMethod">The compression method to use.</param>
    /// <returns>The decompressed contents.</returns>
    Stream DecompressStream(Stream p_Input, CompressionMethod p_CompressionMethod);
  }
}
