using System;
using System.IO;
using System.Text;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Compression
{
  /// <summary>
  /// Represents a class with extension methods for streams.
  /// </summary>
  public static class StreamExtensions
  {
    /// <summary>
    /// Converts a stream to a string.
    /// </summary>
    /// <param name="p_Stream">The stream.</param>
    /// <param name="p_Encoding">The encoding to use for the input stream.</param>
    /// <returns>The text that was contained in the stream.</returns>
    public static string ConvertToString(this Stream p_Stream, Encoding p_Encoding)
    {
      Precondition.NotNull(p_Stream, () => p_Stream);
      Precondition.NotNull(p_Encoding, () => p_Encoding);
      Precondition.IsTrue(p_Stream.CanRead, "The stream must be readable.");

      // Disposing the reader also closes p_Stream, so the caller cannot use the stream after this.
      // Reading starts at the current position.
      using (var reader = new StreamReader(p_Stream, p_Encoding))
      {
        return reader.ReadToEnd();
      }
    }

    /// <summary>
    /// Converts a string to a stream.
    /// </summary>
    /// <param name="p_String">The string.</param>
    /// <param name="p_Encoding">The encoding to use to convert the string to its binary form.</param>
    /// <returns>The stream of bytes containing the converted text.</returns>
    public static Stream ConvertToStream(this string p_String, Encoding p_Encoding)
    {
      if (p_String == null)
      {
        throw new ArgumentNullException("p_String");
      }
      if (p_Encoding == null)
      {
        throw new ArgumentNullException("p_Encoding");
      }

      // GetBytes emits no preamble, so the stream carries no byte order mark even for encodings
      // that define one. The stream starts at position 0.
      return new MemoryStream(p_Encoding.GetBytes(p_String));
    }

    /// <summary>
    /// Converts a stream to an array of bytes.
    /// </summary>
    /// <param name="p_Stream">The stream.</param>
    /// <returns>The stream's contents as an array of bytes.</returns>
    public static byte[] ConvertToArray(this Stream p_Stream)
    {
      if (p_Stream == null)
      {
        throw new ArgumentNullException("p_Stream");
      }
      if (!p_Stream.CanRead)
      {
        throw new ArgumentException("The stream must be readable.");
      }

      using (var output = new MemoryStream())
      {
        var buffer = new byte[8192];
        var read = 0;

        // Reads from the current position to the end and leaves the stream at its end. The stream
        // is not closed. An empty or exhausted stream yields an empty array.
        while ((read = p_Stream.Read(buffer, 0, buffer.Length)) > 0)
        {
          output.Write(buffer, 0, read);
        }

        return output.ToArray();
      }
    }
  }
}
