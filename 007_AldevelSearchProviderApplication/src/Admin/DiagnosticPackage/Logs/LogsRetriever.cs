/*
 * Picks log files from one directory by creation time and by name. GetFiles runs when
 * GetLogsBetween is called, but the two Where filters are deferred until the result is enumerated.
 * A file qualifies if its creation time is in range, its lowercased name ends in ".txt" or
 * ".txt.N", and that name starts with "log" or contains "aldevel".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Files;
using Sitecore.Common;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs
{
    public class LogsRetriever : ILogsRetriever
    {
        #region Constants

        /// <summary>
        /// Matches ".txt" or ".txt.N" at the end of the name, e.g. "log.20.txt" or "aldevel.txt.3".
        /// </summary>
        private const string LOG_SEARCH_PATTERN = @"\.txt(?:\.\d+)?$";
        /// <summary>
        /// Compiled once and shared by all instances through the static field.
        /// </summary>
        private static readonly Regex s_FileExtensionPattern = new Regex(LOG_SEARCH_PATTERN, RegexOptions.Compiled);

        #endregion

        #region Properties

        private readonly IDirectoryInfo m_LogsLocation;

        #endregion

        #region Constructors

        public LogsRetriever(IDirectoryInfo p_LogsLocation)
        {
            // A null directory is rejected at construction rather than on the first call.
            Precondition.NotNull(p_LogsLocation, () => () => p_LogsLocation);

            m_LogsLocation = p_LogsLocation;
        }

        #endregion

        #region Methods

        public IEnumerable<IFileInfo> GetLogsBetween(DateTime p_From, DateTime p_To)
        {
            // The date filter runs before the name check, so the regex only sees files already in
            // range.
            return m_LogsLocation.GetFiles()
                .Where(fileInfo => fileInfo.CreationTime.InRange(p_From, p_To))
                .Where(IsALogFile);
        }

        private bool IsALogFile(IFileInfo p_FileInfo)
        {
            bool targetFile = false;
            // Lowercasing makes "LOG.TXT" and "Aldevel.txt.2" match the lowercase pattern and the
            // name tests alike.
            string lowerFilename = p_FileInfo.Name.ToLowerInvariant();
            bool isLog = s_FileExtensionPattern.IsMatch(lowerFilename);

            if (isLog)
            {
                // A matching file qualifies only if its name starts with "log" or contains
                // "aldevel".
                targetFile = lowerFilename.StartsWith("log") || lowerFilename.Contains("aldevel");
            }

            return targetFile;
        }

        #endregion
    }
}
