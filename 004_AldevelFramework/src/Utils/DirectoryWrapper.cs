/*
 * Forwards directory queries and creation to System.IO.Directory behind IDirectory, so callers can
 * replace file system access.
 */
using System.Collections.Generic;
using System.IO;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
    public class DirectoryWrapper : IDirectory
    {
        public IEnumerable<string> GetFiles(string p_Path)
        {
            Precondition.NotEmpty(p_Path, () => p_Path);

            // Returns full paths of the files directly in the folder, not in its subfolders.
            return Directory.GetFiles(p_Path);
        }

        public IEnumerable<string> GetFiles(string p_Path, string p_SearchPattern, SearchOption p_SearchOption)
        {
            Precondition.NotEmpty(p_Path, () => p_Path);
            Precondition.NotEmpty(p_SearchPattern, () => p_SearchPattern);

            return Directory.GetFiles(p_Path, p_SearchPattern, p_SearchOption);
        }

        public bool Exists(string p_Path)
        {
            return Directory.Exists(p_Path);
        }

        public DirectoryInfo CreateDirectory(string p_Path)
        {
            // Returns the existing directory's info when it is already there instead of failing.
            return Directory.CreateDirectory(p_Path);
        }
    }
}
