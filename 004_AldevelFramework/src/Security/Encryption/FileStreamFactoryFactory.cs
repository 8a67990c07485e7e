/*
 * Builds a stream factory for a file inside a given folder. It first strips the folder path,
 * rejects the path if nothing is left, and creates the folder through the injected directory
 * abstraction if it is missing. The full file path is logged at debug level before the factory is
 * returned.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

using System.IO;
using System.Reflection;


namespace Aldevel.Framework.Security.Encryption
{
  public class FileStreamFactoryFactory : IFileStreamFactoryFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IDirectory m_Directory;

    public FileStreamFactoryFactory() : this(new DirectoryWrapper())
    {
    }

    internal FileStreamFactoryFactory(IDirectory p_Directory)
    {
      Precondition.NotNull(p_Directory, () => p_Directory);

      m_Directory = p_Directory;
    }

    public IStreamFactory CreateFileStreamFactory(string p_FolderPath, string p_FileName)
    {
      Precondition.NotEmpty(p_FolderPath, () => p_FolderPath);
      Precondition.NotEmpty(p_FileName, () => p_FileName);

      // Trailing separators are stripped, so "keys/" becomes "keys". A path made only of
      // separators, such as "/", becomes empty and is rejected by ValidateKeysFolderPath.
      var keysFolderPath = p_FolderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

      ValidateKeysFolderPath(keysFolderPath);

      // Validation runs first so that no directory is created for a rejected path. Only the folder
      // is created here, not the file.
      EnsureDirectoryExists(keysFolderPath);

      var filePath = Path.Combine(keysFolderPath, p_FileName);
      s_Logger.Debug("Using file: " + filePath);

      return new FileStreamFactory(filePath);
    }

    private void ValidateKeysFolderPath(string p_KeysFolderPath)
    {
      if (string.IsNullOrEmpty(p_KeysFolderPath))
      {
        throw new System.ArgumentException(string.Format("Unable to create FileStreamFactory with the '{0}' folder path.", p_KeysFolderPath));
      }
    }

    private void EnsureDirectoryExists(string p_KeysFolderPath)
    {
      if (!m_Directory.Exists(p_KeysFolderPath))
      {
        m_Directory.CreateDirectory(p_KeysFolderPath);
      }
    }
  }
}
