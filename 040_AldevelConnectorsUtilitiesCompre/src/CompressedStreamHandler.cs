using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Aldevel.Connectors.Utilities.Compression
{
    /// <summary>
    /// Represents the CompressedStreamHandler class.
    /// </summary>
    public class CompressedStreamHandler : ICompressedStreamHandler
    {
        /// <summary>
        /// Adler-32 modulus, the largest prime below 2^16, so both running sums stay within 16
        /// bits.
        /// </summary>
        private const uint A32MOD = 65521;

        /// <summary>
        /// Two-byte zlib header: 0x78 means deflate with a 32K window, and the second byte carries
        /// the level hint plus check bits that make the 16-bit value a multiple of 31.
        /// </summary>
        private static readonly byte[] s_DeflateHeaderNoCompression = { 0x78, 0x01 };
        private static readonly byte[] s_DeflateHeaderDefaultCompression = { 0x78, 0x9c };
        private static readonly byte[] s_DeflateHeaderBestCompression = { 0x78, 0xda };

        /// <summary>
        /// Compresses a stream with the compression method and the optimal compression level provided as a parameter.
        /// </summary>
        /// <param name="p_Input">The input stream</param>
        /// <param name="p_CompressionMethod">The compression method</param>
        /// <exception cref="System.IO.IOException">Exceptions may be thrown dependently on the compression method.</exception>
        /// <exception cref="System.ArgumentNullException">When the inputted parameters are null</exception>
        /// <exception cref="System.ArgumentException">When the stream is not readable</exception>
        /// <returns>A memory stream that contains the compressed output.</returns>
        public Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod)
        {
            return this.CompressStream(p_Input, p_CompressionMethod, System.IO.Compression.CompressionLevel.Optimal);
        }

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
        public Stream CompressStream(Stream p_Input, CompressionMethod p_CompressionMethod, System.IO.Compression.CompressionLevel p_CompressionLevel)
        {
            if (p_Input == null)
            {
                throw new ArgumentNullException("p_Input");
            }

            if (!p_Input.CanRead)
            {
                throw new ArgumentException("The input stream must be available for reading.");
            }

            // Disposing this stream at the end is fine because ToArray still works on a closed
            // MemoryStream and the result is a new stream over a copy.
            using (MemoryStream output = new MemoryStream())
            {
                // Deflate requires headers
                if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 0)
                {
                    // Only the header level hint depends on this branch; any level other than
                    // NoCompression and Optimal falls through to the default header.
                    if (p_CompressionLevel == System.IO.Compression.CompressionLevel.NoCompression)
                    {
                        output.Write(s_DeflateHeaderNoCompression, 0, s_DeflateHeaderNoCompression.Length);
                    }
                    else if (p_CompressionLevel == System.IO.Compression.CompressionLevel.Optimal)
                    {
                        output.Write(s_DeflateHeaderBestCompression, 0, s_DeflateHeaderBestCompression.Length);
                    }
                    else
                    {
                        output.Write(s_DeflateHeaderDefaultCompression, 0, s_DeflateHeaderDefaultCompression.Length);
                    }
                }

                Stream compressor;
                if (p_CompressionMethod == CompressionMethod.Gzip)
                {
                    compressor = new GZipStream(output, p_CompressionLevel);
                }
                else if (p_CompressionMethod == CompressionMethod.Deflate || p_CompressionMethod == CompressionMethod.DeflateZlib)
                {
                    compressor = new DeflateStream(output, p_CompressionLevel);
                }
                else
                {
                    throw new ArgumentException(string.Format("Unknown compression method: {0}", p_CompressionMethod));
                }

                // Copy to the compressor to apply the compression
                p_Input.CopyTo(compressor);

                // Close the compressor in order to write to the memory stream, to be able to convert it to array
                compressor.Close();
                // Closing the compressor flushes the final deflate block into output; ToArray
                // before this would return a truncated stream.
                compressor.Dispose();

                // For DeflateZlib this array holds the header followed by the raw deflate data, so
                // the checksum must be appended after it.
                byte[] compressedArray = output.ToArray();

                // Deflate also requires a checksum in its footer
                if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 0)
                {
                    // We need to reset the stream as we read it while running 
                    p_Input.Seek(0, SeekOrigin.Begin);
                    // The checksum must cover the uncompressed input, so this needs a seekable
                    // input stream that started at position 0; an input that was already partly
                    // read gives a checksum that does not match the compressed bytes.
                    byte[] checkSum = this.GetAdler32Checksum(p_Input);
                    // Write the footer to the end of the stream
                    compressedArray = compressedArray.Concat(checkSum).ToArray();
                }

                // Empty input with DeflateZlib gets neither header nor footer, so the result is
                // plain deflate output.
                return new MemoryStream(compressedArray);
            }
        }

        /// <summary>
        /// Decompresses a stream with the compression method provided as a parameter.
        /// </summary>
        /// <param name="p_Input">The input stream</param>
        /// <param name="p_CompressionMethod">The compression method</param>
        /// <exception cref="System.IO.IOException">Exceptions may be thrown dependently on the compression method.</exception>
        /// <exception cref="System.ArgumentNullException">When the inputted parameters are null</exception>
        /// <exception cref="System.ArgumentException">When the stream is not readable</exception>
        /// <returns>A memory stream that contains the decompressed output.</returns>
        public Stream DecompressStream(Stream p_Input, CompressionMethod p_CompressionMethod)
        {
            // The Length check below throws on streams that cannot seek.
            if (p_Input == null)
            {
                throw new ArgumentNullException("p_Input");
            }

            if (!p_Input.CanRead)
            {
                throw new ArgumentException("The input stream must be available for reading.");
            }

            // The deflate zlib format's header is removed in order to decompress the stream
            if (p_CompressionMethod == CompressionMethod.DeflateZlib && p_Input.Length > 2)
            {
                // Skips the two header bytes so DeflateStream sees raw deflate data; it assumes
                // the header starts at position 0 and has no preset dictionary. The trailing
                // Adler-32 is never read or checked.
                p_Input.Seek(2, SeekOrigin.Begin);
            }

            // The returned stream wraps p_Input and reads from it lazily, so the caller must keep
            // p_Input open until decompression is done, and disposing the result also disposes
            // p_Input.
            Stream decompressor;

            if (p_CompressionMethod == CompressionMethod.Gzip)
            {
                decompressor = new GZipStream(p_Input, CompressionMode.Decompress);
            }
            else if (p_CompressionMethod == CompressionMethod.Deflate || p_CompressionMethod == CompressionMethod.DeflateZlib)
            {
                decompressor = new DeflateStream(p_Input, CompressionMode.Decompress);
            }
            else
            {
                throw new ArgumentException(string.Format("Unknown compression method: {0}", p_CompressionMethod));
            }

            return decompressor;
        }

        /// <summary>
        /// Gets the Adler32 checksum.
        /// </summary>
        private byte[] GetAdler32Checksum(Stream p_Stream)
        {
            // Adler-32 starts with a = 1 and b = 0; for input "a" (97) this gives a = 98, b = 98,
            // checksum 0x00620062.
            uint a = 1;
            uint b = 0;

            int octet;
            while ((octet = p_Stream.ReadByte()) != -1)
            {
                a += (uint)octet;
                // Reducing after every byte keeps a and b below 65521, so b += a can never
                // overflow a uint.
                a %= A32MOD;
                b += a;
                b %= A32MOD;
            }

            // b goes in the high 16 bits and a in the low 16 bits; the int cast only reinterprets
            // the bits, so the four bytes are the same.
            int checkSum = (int)(b << 16) + (int)a;
            var returnArray = BitConverter.GetBytes(checkSum);

            // zlib stores the checksum big-endian, so on little-endian machines the bytes are
            // reversed.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(returnArray);
            }

            return returnArray;
        }
    }
}
