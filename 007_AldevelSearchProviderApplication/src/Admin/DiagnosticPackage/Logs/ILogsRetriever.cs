/*
 * Contract returning the log files that fall within a time window given by a start and an end
 * date.
 */
using Aldevel.Framework.Files;
using System;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs
{
    public interface ILogsRetriever
    {
        #region Methods

        IEnumerable<IFileInfo> GetLogsBetween(DateTime p_From, DateTime p_To);

        #endregion
    }
}
