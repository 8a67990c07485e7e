/*
 * Checks the connectors' CompressedStreamHandler: each of the three compression methods must
 * shrink a repetitive text and restore it exactly, zlib output must carry a valid header, and a
 * null or closed input stream must be refused with an argument exception.
 */
using System;
using System.IO;
using System.Text;
using Aldevel.Connectors.Utilities.Compression;
using Xunit;

namespace Aldevel.Tests.Compression
{
    public class ConnectorsCompressionTests
    {
        [Theory]
        [InlineData(CompressionMethod.Gzip)]
        [InlineData(CompressionMethod.Deflate)]
        [InlineData(CompressionMethod.DeflateZlib)]
        public void CompressedData_DecompressesToTheOriginal(CompressionMethod method)
        {
            var handler = new CompressedStreamHandler();
            // The 500 repeated 'a' characters make the text compressible enough for the length
            // check below, and the GUID makes the input differ on each run.
            string text = string.Join(" ", new string('a', 500), "document body", Guid.NewGuid());

            Stream compressed = handler.CompressStream(text.ConvertToStream(Encoding.UTF8), method);
            Assert.True(compressed.Length < text.Length);

            Assert.Equal(text, handler.DecompressStream(compressed, method).ConvertToString(Encoding.UTF8));
        }

        [Fact]
        public void ZlibOutput_StartsWithHeader()
        {
            byte[] output = new CompressedStreamHandler().CompressStream("abc".ConvertToStream(Encoding.UTF8), CompressionMethod.DeflateZlib).ConvertToArray();

            Assert.Equal(0x78, output[0]);
            // Read as a big-endian number, the first two zlib header bytes must be a multiple of
            // 31, as the zlib format requires.
            Assert.Equal(0, (output[0] * 256 + output[1]) % 31);
        }

        [Fact]
        public void UnreadableInput_IsRefused()
        {
            var closed = new MemoryStream();
            closed.Dispose();

            Assert.Throws<ArgumentNullException>(() => new CompressedStreamHandler().CompressStream(null, CompressionMethod.Gzip));
            // A disposed stream can't be read, so it is refused with an ArgumentException rather
            // than the null case's ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new CompressedStreamHandler().CompressStream(closed, CompressionMethod.Gzip));
        }
    }
}
