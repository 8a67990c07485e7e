using System.IO;
using System.IO.Compression;

namespace Aldevel.Connectors.Utilities.Compression
{
    /// <summary>
    /// Compression method enaums.
    /// </summary>
    public enum CompressionMethod
    {
        /// <summary>
        /// The Gzip compression method.
        /// </summary>
        Gzip = 0,

        /// <summary>
        /// The deflate compression method.
        /// </summary>
        Deflate = 1,

        /// <summary>
        /// The Deflate with Zlib format compression method.
        /// </summary>
        DeflateZlib = 2
    }

    /// <summary>
    /// Represents the ICompressedStreamHandler class.
    /// </summary>
    /// <remarks>
    /// Notes on the deflate algorithms: http://blogs.msdn.com/b/bclteam/archive/2006/08/10/695035.aspx
    /// </remarks>
    public interface ICompressedStreamHandler
    {
        /// <summary>
        /// Compresses a stream with the compression method provided as a parameter.
        /// </summary>
        /// <param name="p_Input">The input stream</param>
        /// <param name="p_CompressionMethod">The compression method</param>
        /// <exception cref="System.IO.IOException">Exceptions may be thrown dependently on the compression method.</exception>
        /// <exception cref="System.ArgumentNullException">When the inputted parameters are null</exception>
        /// <exception cref="System.ArgumentException">When the stream is not readable</exception>
        /// <returns>A memory stream that contains the compressed output.</returns>
        Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod);

        /// <summary>
        /// Compresses a stream with the compression method and compression level provided as a parameter.
        /// </summary>
        /// <param name="p_Input">The input stream</param>
        /// <param name="p_CompressionMethod">The compression method</param>
        /// <param name="p_CompressionLevel">The compression level</param>
        /// <exception cref="System.IO.IOException">Exceptions may be thrown dependently on the compression method.</exception>
        /// <exception cref="System.ArgumentNullException">When the inputted parameters are null</exception>
        /// <exception cref="System.ArgumentException">When the stream is not readable or the compression method was unknown.</exception>
        /// <returns>A memory stream that contains the compressed output.</returns>
        Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod, CompressionLevel p_CompressionLevel);

        /// <summary>
        /// Decompresses a stream with the compression method provided as a parameter.
        /// </summary>
        /// <param name="p_Input">The input stream</param>
        /// <param name="p_CompressionMethod">The compression method</param>
        /// <exception cref="System.IO.IOException">Exceptions may be thrown dependently on the compression method.</exception>
        /// <exception cref="System.ArgumentNullException">When the inputted parameters are null</exception>
        /// <exception cref="System.ArgumentException">When the stream is not readable or the compression method was unknown.</exception>
        /// <returns>A memory stream that contains the decompressed output.</returns>
        Stream DecompressStream(Stream p_Input, CompressionMethod p_CompressionMethod);
    }
}
