/*
 * Caches the platform's version number string per revision flag, so the underlying About lookup
 * runs at most once per flag value in the normal case; the dictionary never holds more than two
 * entries.
 */
using System.Collections.Concurrent;
using Sitecore.Configuration;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    ///     Provides an overloadable wrapper for <see cref="Sitecore.Configuration.About" />.
    /// </summary>
    public class AboutWrapper : IAbout
    {
        #region Public methods

        public string GetVersionNumber(bool p_IncludeRevision)
        {
            string versionNumber;

            // Try to get the result from cache.
            if (!m_VersionNumberCache.TryGetValue(p_IncludeRevision, out versionNumber))
            {
                // On a cache miss, concurrent callers may each fetch and store the value; the
                // indexer overwrites, so the last write stands.
                versionNumber = About.GetVersionNumber(p_IncludeRevision);
                m_VersionNumberCache[p_IncludeRevision] = versionNumber;
            }

            return versionNumber;
        }

        #endregion

        #region Fields

        private readonly ConcurrentDictionary<bool, string> m_VersionNumberCache = new ConcurrentDictionary<bool, string>();        

        #endregion
    }
}
