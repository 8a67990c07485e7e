/*
 * Lists Aldevel config files in three ways: the names of enabled files, the paths of example
 * files, and a state record per file.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Configuration.Fetcher
{
    public interface IAldevelConfigFetcher
    {
        IEnumerable<string> GetEnabledAldevelConfigFileNames();
        IEnumerable<string> GetExamplesAldevelConfigFilePaths();
        IEnumerable<AldevelConfigFileState> GetAldevelConfigFileStates();
    }
}
