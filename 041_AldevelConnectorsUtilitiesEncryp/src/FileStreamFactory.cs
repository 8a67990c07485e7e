/*
 * Opens streams on one fixed file path for reading or writing, and turns an access-denied failure
 * into a general Exception whose message names the path. Other I/O failures, such as a missing
 * file, propagate unchanged. Callers own the returned stream and must dispose it.
 */
using System;
using System.IO;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public class FileStreamFactory : IStreamFactory
  {
    private readonly string m_FilePath;
    
    public FileStreamFactory(string p_FilePath)
    {
      if (string.IsNullOrEmpty(p_FilePath)) { throw new ArgumentNullException("p_FilePath"); }
      m_FilePath = p_FilePath;
    }

    [Obsolete("Use GetReadStream or GetWriteStream instead.")]
    public Stream GetStream(FileMode p_FileMode)
    {
      try
      {
        return new FileStream(m_FilePath, p_FileMode);
      }
      catch (UnauthorizedAccessException ex)
      {
        throw new Exception(string.Format("Unable to obtain the file located at '{0}' because: {1}", m_FilePath, ex.Message), ex);
      }
    }

    public Stream GetReadStream()
    {
      try
      {
        return File.OpenRead(m_FilePath);
      }
      catch (UnauthorizedAccessException ex)
      {
        throw new Exception(string.Format("Unable to open the file located at '{0}' in read-only mode because: {1}", m_FilePath, ex.Message), ex);
      }
    }

    public Stream GetWriteStream()
    {
      try
      {
        // FileMode.Create truncates an existing file or creates a new one, and FileShare.None
        // blocks other opens until this stream is disposed.
        return new FileStream(m_FilePath, FileMode.Create, FileAccess.Write, FileShare.None);
      }
      catch (UnauthorizedAccessException ex)
      {
        throw new Exception(string.Format("Unable to open the file located at '{0}' in write mode because: {1}", m_FilePath, ex.Message), ex);
      }
    }
  }
}
