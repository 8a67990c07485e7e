/*
 * Checks the framework's CompressedStreamHandler. Zlib output for a known word must have the
 * expected header and Adler-32 trailer and must decompress back to the word, and an undefined
 * method value must be refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Aldevel.Framework.Compression;
using Xunit;

namespace Aldevel.Tests.Framework
{
    public class CompressionTests
    {
        [Fact]
        public void DeflateZlib_RoundTrips_WithZlibHeaderAndAdler32Trailer()
        {
            var handler = new CompressedStreamHandler();

            byte[] compressed = handler.CompressStream("Wikipedia".ConvertToStream(Encoding.UTF8), CompressionMethod.DeflateZlib).ConvertToArray();

            Assert.Equal(new byte[] { 0x78, 0xDA }, compressed.Take(2).ToArray());
            // A zlib stream ends with the Adler-32 checksum of the uncompressed input, most
            // significant byte first.
            Assert.Equal(new byte[] { 0x11, 0xE6, 0x03, 0x98 }, compressed.Skip(compressed.Length - 4).ToArray());
            Assert.Equal("Wikipedia", handler.DecompressStream(new MemoryStream(compressed), CompressionMethod.DeflateZlib).ConvertToString(Encoding.UTF8));
        }

        [Fact]
        public void UnknownCompressionMethod_IsRefused()
        {
            // 42 is cast to the enum as a value outside the named methods, so the handler has to
            // reject it with an ArgumentException.
            Assert.Throws<ArgumentException>(() => new CompressedStreamHandler().CompressStream(new MemoryStream(new byte[] { 1 }), (CompressionMethod)42));
        }
    }
}
