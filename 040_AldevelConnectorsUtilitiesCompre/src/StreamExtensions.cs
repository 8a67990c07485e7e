using System;
using System.IO;
using System.Text;

namespace Aldevel.Connectors.Utilities.Compression
{
    /// <summary>
    /// Represents extenistion methods for Stream.
    /// </summary>
    /// <seealso cref="System.IO.Stream" />
    public static class StreamExtensions
    {
        /// <summary>
        /// Converts the stream to string.
        /// </summary>
        /// <param name="p_Stream">The p_ stream.</param>
        /// <param name="p_Encoding">The p_ encoding.</param>
        /// <returns>The stream as a string</returns>
        /// <exception cref="System.ArgumentNullException">
        /// p_Stream
        /// or
        /// p_Encoding
        /// </exception>
        /// <exception cref="System.ArgumentException">The stream must be readable.</exception>
        public static string ConvertToString(this Stream p_Stream, Encoding p_Encoding)
        {
            if (p_Stream == null)
            {
                throw new ArgumentNullException("p_Stream");
            }

            if (p_Encoding == null)
            {
                throw new ArgumentNullException("p_Encoding");
            }

            if (!p_Stream.CanRead)
            {
                throw new ArgumentException("The stream must be readable.");
            }

            // Disposing the reader also closes p_Stream, so the stream cannot be used after this
            // call. Reading starts at the current position, not at the beginning.
            using (StreamReader reader = new StreamReader(p_Stream, p_Encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>  
        /// Convert a string to Stream  
        /// </summary>  
        /// <param name="p_String">String</param>  
        /// <param name="p_Encoding">Encoding type</param>  
        /// <returns>Stream</returns> 
        /// <exception cref="System.ArgumentNullException">
        /// p_String
        /// or
        /// p_Encoding
        /// </exception>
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

            // The stream starts at position 0 and holds exactly the encoded bytes, with no
            // preamble or BOM. An empty string gives an empty stream.
            return new MemoryStream(p_Encoding.GetBytes(p_String));
        }

        /// <summary>  
        /// Converts a Stream to byte array  
        /// </summary> 
        /// <exception cref="System.ArgumentNullException">
        /// p_Stream
        /// </exception>
        /// <exception cref="System.ArgumentException">The stream must be readable.</exception>
        /// <returns>The stream as a byte array.</returns>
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

            // Only the rest of the stream from its current position is copied, and p_Stream is
            // left open.
            using (MemoryStream output = new MemoryStream())
            {
                // Any buffer size works; it only sets how much is read per call.
                byte[] buffer = new byte[8192]; // That's the default size that's being used on a copy from a stream to another

                // Copy contents from the current stream to the memory stream
                int bytesRead;
                // Read may return fewer bytes than asked for before the end, so only a return of 0
                // ends the loop.
                while ((bytesRead = p_Stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                }

                // ToArray copies exactly the bytes written, not the larger internal buffer.
                return output.ToArray();
            }
        }
    }
}
