/*
 * Lists a directory's files, either all of them or by search pattern.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Files
{
    public interface IDirectoryInfo
    {
        IEnumerable<IFileInfo> GetFiles();
        IEnumerable<IFileInfo> GetFiles(string p_SearchPattern);
    }
}
