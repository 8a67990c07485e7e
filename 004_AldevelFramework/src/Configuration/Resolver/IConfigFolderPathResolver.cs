/*
 * Resolves Aldevel config folders: the relative folder path for a given file name, and the paths
 * of all config folders.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Configuration.Resolver
{
    public interface IConfigFolderPathResolver
    {
        string GetAldevelConfigFolderRelativePath(string p_ConfigFileName);
        IEnumerable<string> GetAldevelConfigFoldersPaths();
    }
}
