/*
 * Contract listing the configuration files that are loaded and those that are missing, as names.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface ILoadedAldevelConfigFiles
    {
        #region Methods

		IEnumerable<string> GetLoadedAldevelConfigFiles();

        IEnumerable<string> GetMissingAldevelConfigFiles();

        #endregion
    }
}
