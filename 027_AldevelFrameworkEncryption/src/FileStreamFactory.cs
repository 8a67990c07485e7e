/*
 * Opens a single fixed file path as a read or write stream. An access-denied error is rethrown as
 * a plain Exception naming the path and mode, while other open errors pass through unchanged.
 */
using System;
using System.IO;

namespace Aldevel.Framework.Encryption
{
    public class FileStreamFactory : IStreamFactory
    {
        private readonly string m_FilePath;

        public FileStreamFactory(string p_FilePath)
        {
            // An empty path is rejected the same way as null.
            if(string.IsNullOrEmpty(p_FilePath))
                throw new ArgumentNullException("p_FilePath");

            m_FilePath = p_FilePath;
        }

        public Stream GetReadStream()
        {
            try
            {
                return File.OpenRead(m_FilePath);
            }
            catch(UnauthorizedAccessException uaEx)
            {
                throw new Exception("Unable to open the file located at '" + m_FilePath + "' in read-only mode because: " + uaEx.Message, uaEx);
            }
        }

        public Stream GetWriteStream()
        {
            try
            {
                // FileMode.Create truncates an existing file or creates one, and FileShare.None
                // blocks other opens until the stream is disposed.
                return new FileStream(m_FilePath, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch(UnauthorizedAccessException uaEx)
            {
                throw new Exception("Unable to open the file located at '" + m_FilePath + "' in write mode because: " + uaEx.Message, uaEx);
            }
        }
    }
}
