/*
 * Keeps the security cache updater interface available while doing no cache work: every method
 * only writes a debug message. The constructor taking an index fetcher and entity utilities
 * ignores both arguments, so callers built against that signature still compile and run.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.SearchProvider.Security
{
    [Obsolete("Security cache refreshes and updates are no longer needed.")]
    public class SecurityCacheUpdaterWrapper : ISecurityCacheUpdater
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SecurityCacheUpdaterWrapper() { }

        /// <summary>
        /// Both arguments are discarded without a null check.
        /// </summary>
        public SecurityCacheUpdaterWrapper(IAldevelIndexFetcher p_AldevelIndexFetcher, ISecurityEntityUtilities p_SecurityEntityUtilities) { }

        public void RefreshCache()
        {
            s_Logger.Debug("Security cache refreshes are no longer needed.");
        }

        public void UpdateEntity(string p_EntityName, string p_EntityType)
        {
            s_Logger.Debug("Security cache updates are no longer needed.");
        }

        public void UpdateUser(string p_UserName)
        {
            s_Logger.Debug("Security cache updates are no longer needed.");
        }

        public void UpdateRole(string p_RoleName)
        {
            s_Logger.Debug("Security cache updates are no longer needed.");
        }
    }
}
