/*
 * Moves data between strings, byte arrays and streams, using UTF-8 where text is decoded from a
 * MemoryStream.
 */
#region using
using System;
using System.IO;
using System.Text;
using Aldevel.Framework.CNL;
#endregion

namespace Aldevel.Framework.Utils
{
  public static class StreamUtilities
  {
    public static string GenerateStringFromStream(MemoryStream p_Stream)
    {
      Precondition.NotNull(p_Stream, () => p_Stream);
      
      // ToArray copies the whole stream content regardless of Position.
      return Encoding.UTF8.GetString(p_Stream.ToArray());
    }

    public static MemoryStream GenerateStreamFromString(string p_String)
    {
      Precondition.NotEmpty(p_String, () => p_String);
      
      MemoryStream stream = new MemoryStream();
      // The writer's default encoding is UTF-8, matching GenerateStringFromStream, and it is left
      // undisposed because disposing it would close the stream being returned.
      StreamWriter writer = new StreamWriter(stream);
      writer.Write(p_String);
      writer.Flush();
      // Rewinds the stream so callers read from the start rather than from the end of the written
      // text.
      stream.Position = 0;
      return stream;
    }


    public static byte[] GetBytesFromStream(this Stream p_Stream)
    {
      Precondition.NotNull(p_Stream, () => p_Stream);

      byte[] bytes = null;

      using (MemoryStream memStream = new MemoryStream())
      {
        // CopyTo reads only from the source stream's current position onward.
        p_Stream.CopyTo(memStream);
        bytes = memStream.ToArray();
      }

      return bytes;
    }

    /// <summary>
    /// Reads all content of the given stream and convert it to a string
    /// </summary>
    /// <param name="p_Stream">the object to act on</param>
    /// <returns>the content of the stream</returns>
    public static string ReadAsString(this Stream p_Stream)
    {
      Precondition.NotNull(p_Stream, () => p_Stream);

      string streamContent;

      // Disposing the reader also disposes p_Stream, so the caller cannot use the stream after
      // this returns.
      using (StreamReader reader = new StreamReader(p_Stream))
      {
        streamContent = reader.ReadToEnd();
      }

      return streamContent;
    }
  }
}
