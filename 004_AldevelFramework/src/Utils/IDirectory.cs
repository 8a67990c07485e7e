/*
 * Lists files in a path, optionally filtered by search pattern and search depth, checks whether a
 * directory exists, and creates directories.
 */
using System.Collections.Generic;
using System.IO;

namespace Aldevel.Framework.Utils
{
  // Wrapper around Sitecore.IO.Directory.
  public interface IDirectory
  {
    IEnumerable<string> GetFiles(string p_Path);

    IEnumerable<string> GetFiles(string p_Path, string p_SearchPattern, SearchOption p_SearchOption);

    bool Exists(string p_Path);

    DirectoryInfo CreateDirectory(string p_Path);
  }
}
