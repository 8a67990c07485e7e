/*
 * Compresses a readable stream into an in-memory buffer with GZip or raw Deflate, and for
 * DeflateZlib wraps that output in a two-byte header picked by compression level plus a trailing
 * big-endian Adler-32 of the input. Decompression skips those two header bytes for DeflateZlib and
 * returns a decompressing stream over the caller's input. For DeflateZlib, the input's Length is
 * read and the input is later sought back to 0, so it must support both.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Compression
{
  /// <summary>
  /// Provides methods to compress or decompress streams.
  /// </summary>
  public class CompressedStreamHandler : ICompressedStreamHandler
  {
    /// <summary>
    /// Modulus of the Adler-32 checksum, as defined by RFC-1950.
    /// </summary>
    private const uint A32MOD = 65521;
    /// <summary>
    /// Two-byte headers written before DeflateZlib output, chosen in WriteDeflateZlibBytesHeader by
    /// compression level.
    /// </summary>
    private static readonly byte[] s_DeflateHeaderNoCompression = new byte[] { 0x78, 0x01 };
    private static readonly byte[] s_DeflateHeaderDefaultCompression = new byte[] { 0x78, 0x9C };
    private static readonly byte[] s_DeflateHeaderBestCompression = new byte[] { 0x78, 0xDA };

    /// <summary>
    /// Compresses the provided stream.
    /// </summary>
    /// <param name="p_Input">The stream to compress.</param>
    /// <param name="p_CompressionMethod">The compression method to use.</param>
    /// <returns>The compressed stream.</returns>
    public Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod)
    {
      // Delegates with CompressionLevel.Optimal, which maps to the 0x78 0xDA header for
      // DeflateZlib.
      return this.CompressStream(p_Input, p_CompressionMethod, CompressionLevel.Optimal);
    }

    /// <summary>
    /// Compress the provided stream.
    /// </summary>
    /// <param name="p_Input">The stream to compress.</param>
    /// <param name="p_CompressionMethod">The compression method to use.</param>
    /// <param name="p_CompressionLevel">The compression level to use.</param>
    /// <returns>The compressed stream.</returns>
    public Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod, CompressionLevel p_CompressionLevel)
    {
      Precondition.NotNull(p_Input, () => p_Input);
      Precondition.IsTrue(p_Input.CanRead, "The input stream must be available for reading.");

      using (var output = new MemoryStream())
      {
        // The header, like the checksum below, is added only for non-empty input, so an empty
        // input yields bare Deflate output.
        if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 0)
        {
          WriteDeflateZlibBytesHeader(p_CompressionLevel, output);
        }

        Stream compressedOutputStream = GetOutputStreamForCompressionLevel(p_CompressionMethod, p_CompressionLevel, output);
        // Copies from the input's current position, not necessarily from its start.
        p_Input.CopyTo(compressedOutputStream);
        // Closing the compressor flushes its final block into output; ToArray must come after
        // this, or the data is truncated.
        compressedOutputStream.Close();
        compressedOutputStream.Dispose();

        var result = output.ToArray();

        if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 0)
        {
          // The copy above left the input at its end; rewinding lets the checksum read it again.
          p_Input.Seek(0, SeekOrigin.Begin);
          byte[] chechsum = GetAdler32Checksum(p_Input);
          // Appends the four checksum bytes after the compressed data.
          result = result.Concat(chechsum).ToArray();
        }

        // The result is a fresh stream at position 0, so it remains usable after output is
        // disposed.
        return new MemoryStream(result);
      }
    }

    /// <summary>
    /// Decompress the provided stream.
    /// </summary>
    /// <param name="p_Input">The stream to decompress.</param>
    /// <param name="p_CompressionMethod">The compression methond to use.</param>
    /// <returns>The decompressed stream.</returns>
    public Stream DecompressStream(Stream p_Input, CompressionMethod p_CompressionMethod)
    {
      Precondition.NotNull(p_Input, () => p_Input);
      Precondition.IsTrue(p_Input.CanRead, "The input stream must be available for reading.");

      // Skips to absolute offset 2, past the header. A stream of two bytes or fewer is passed on
      // unchanged.
      if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 2)
      {
        p_Input.Seek(2, SeekOrigin.Begin);
      }

      // The returned stream reads from p_Input, so the caller must leave p_Input open while
      // reading it.
      return GetInputStreamForCompressionMethod(p_Input, p_CompressionMethod);
    }

    private static Stream GetInputStreamForCompressionMethod(Stream p_Input, CompressionMethod p_CompressionMethod)
    {
      Stream decompressedInputStream;
      switch (p_CompressionMethod)
      {
        case CompressionMethod.Gzip:
          decompressedInputStream = new GZipStream(p_Input, CompressionMode.Decompress);
          break;

        case CompressionMethod.Deflate:
        case CompressionMethod.DeflateZlib:
          decompressedInputStream = new DeflateStream(p_Input, CompressionMode.Decompress);
          break;

        default:
          // Thrown for any enum value outside the three handled cases.
          throw new ArgumentException(string.Format("Unknown compression method: {0}", p_CompressionMethod));
      }
      return decompressedInputStream;
    }

    private static void WriteDeflateZlibBytesHeader(CompressionLevel p_CompressionLevel, MemoryStream p_Output)
    {
      switch (p_CompressionLevel)
      {
        // Optimal gets 0x78 0xDA, NoCompression gets 0x78 0x01, and every other level gets 0x78
        // 0x9C.
        case CompressionLevel.Optimal:
          p_Output.Write(s_DeflateHeaderBestCompression, 0, s_DeflateHeaderBestCompression.Length);
          break;
        case CompressionLevel.NoCompression:
          p_Output.Write(s_DeflateHeaderNoCompression, 0, s_DeflateHeaderNoCompression.Length);
          break;
        default:
          p_Output.Write(s_DeflateHeaderDefaultCompression, 0, s_DeflateHeaderDefaultCompression.Length);
          break;
      }
    }

    private static Stream GetOutputStreamForCompressionLevel(CompressionMethod p_CompressionMethod, CompressionLevel p_CompressionLevel, MemoryStream p_Output)
    {
      Stream compressedOutputStream;
      switch (p_CompressionMethod)
      {
        case CompressionMethod.Gzip:
          compressedOutputStream = new GZipStream(p_Output, p_CompressionLevel);
          break;

        case CompressionMethod.Deflate:
        case CompressionMethod.DeflateZlib:
          compressedOutputStream = new DeflateStream(p_Output, p_CompressionLevel);
          break;

        default:
          throw new ArgumentException(string.Format("Unknown compression method: {0}", p_CompressionMethod));
      }

      return compressedOutputStream;
    }

    /// <summary>
    /// Reads from the stream's current position to its end. Both running sums are reduced modulo
    /// 65521 on every byte, so they never overflow a uint.
    /// </summary>
    private byte[] GetAdler32Checksum(Stream p_Stream)
    {
      uint a32 = 1;
      uint b32 = 0;
      int data;

      while ((data = p_Stream.ReadByte()) != -1)
      {
        a32 = (a32 + (uint) data) % A32MOD;
        b32 = (b32 + a32) % A32MOD;
      }

      // Packs b into the high 16 bits and a into the low 16 bits. For the single byte 0x61 (97), a
      // = 98 and b = 98, giving 0x00620062.
      var result = BitConverter.GetBytes(((int)b32 << 16) + (int)a32);

      // Reversing on little-endian hosts gives big-endian order, so 0x00620062 becomes the bytes
      // 00 62 00 62.
      if (BitConverter.IsLittleEndian)
      {
        Array.Reverse(result);
      }

      return result;
    }
  }
}
