/*
 * Chooses which JavaScript culture file the UI should load for the current language. Candidate
 * names come from the static SupportedUiLanguagesCache, or, when it is empty, from listing a
 * directory and stripping ".js"; in one method they may also come from a CDN list. Each candidate
 * is ranked against the current culture name by CultureCodeMatchingLevel, and the best-ranked name
 * wins, with "en" whenever nothing matches. The three public methods differ only in where the
 * culture name and candidate list come from, and in whether a path and ".js" are added to the
 * chosen name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Caches;

namespace Aldevel.UI.Components.Helpers
{
    public class UiPropertiesHelper : IUiPropertiesHelper
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Virtual path used by GetAldevelUiSupportedCultureName when listing culture files; it is
        /// mapped to a physical folder through m_FileUtil.MapPath.
        /// </summary>
        private const string CultureFilesPath = "/Aldevel/js/cultures/";

        /// <summary>
        /// Suffix left on names such as "fr.min" once ".js" is stripped; it is removed before
        /// comparing and only changes the rank.
        /// </summary>
        private const string MinifiedFileExtension = ".min";

        readonly IDirectory m_Directory;

        readonly IFileUtil m_FileUtil;

        readonly ISitecoreContext m_SitecoreContext;


        /// <summary>
        ///   Initializes a new instance of the <see cref="UiPropertiesHelper" /> class.
        /// </summary>
        /// <param name="p_SitecoreContext"></param>
        /// <param name="p_FileUtil"></param>
        /// <param name="p_Directory"></param>
        /// <exception cref="ArgumentNullException">Throws ArgumentNullException if any of the dependencies are null.</exception>
        public UiPropertiesHelper(ISitecoreContext p_SitecoreContext, IFileUtil p_FileUtil, IDirectory p_Directory)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_FileUtil, () => p_FileUtil);
            Precondition.NotNull(p_Directory, () => p_Directory);

            m_SitecoreContext = p_SitecoreContext;
            m_FileUtil = p_FileUtil;
            m_Directory = p_Directory;
        }

        /// <summary>
        /// Gets the supported Cultures from the AldevelUI assembly themselves.
        /// </summary>
        /// <returns>File without extension (*.js)</returns>
        public string GetAldevelUiSupportedCultureName()
        {
            string currentCultureName = m_SitecoreContext.GetCurrentCultureName();

            // An empty culture name returns "en" at once, without reading the cache or the file
            // system.
            if (string.IsNullOrEmpty(currentCultureName))
            {
                return "en";
            }

            var supportedLanguages = GetLocalCultureFileNamesWithoutExtension(CultureFilesPath);
            return GetBestMatchingCultureFileName(supportedLanguages, currentCultureName);
        }

        /// <summary>
        ///   Gets the AldevelUI supported culture file.
        /// </summary>
        /// <param name="p_CultureFilesPath">File path where the AldevelUI culture files are located")</param>
        /// <param name="p_CdnCultureFileNames">CdnCultureFileNames that are already existing in the Editor(CustomOrganizationState)</param>
        /// <param name="p_CurrentCultureName">Current culture name.</param>
        /// <returns>The culture file.</returns>
        public string GetAldevelUiSupportedCultureFile(string p_CultureFilesPath, IList<string> p_CdnCultureFileNames, string p_CurrentCultureName)
        {
            Precondition.NotEmpty(p_CultureFilesPath, "p_CultureFilesPath");
            Precondition.NotEmpty(p_CurrentCultureName, "p_CurrentCultureName");

            var supportedLanguages = GetLocalCultureFileNamesWithoutExtension(p_CultureFilesPath);

            // CDN names are used only when no local name was found and the CDN list has entries;
            // otherwise an empty local list still leads to "en".
            if (supportedLanguages.Count == 0 && p_CdnCultureFileNames != null && p_CdnCultureFileNames.Count > 0)
            {
                supportedLanguages = p_CdnCultureFileNames;
            }

            // For example, current "fr-CA" with names ["en", "fr", "fr.min"] picks "fr.min", so
            // the result is the path passed through EnsureEndsWithSlash followed by "fr.min.js".
            return p_CultureFilesPath.EnsureEndsWithSlash() + GetBestMatchingCultureFileName(supportedLanguages, p_CurrentCultureName) + ".js";
        }

        /// <summary>
        ///   Gets the AldevelUI supported culture file. CDN version for cultures.
        /// </summary>
        /// <param name="p_CultureFilesPath">File path where the AldevelUI culture files are located")</param>
        /// <param name="p_CdnCultureFileNames">CdnCultureFileNames that are already existing in the Editor(CustomOrganizationState)</param>
        /// <param name="p_CurrentCultureName">Current culture name.</param>
        /// <returns>The culture file.</returns>
        public string GetAldevelUiSupportedCultureCdnFile(string p_CultureFilesPath, IList<string> p_CdnCultureFileNames, string p_CurrentCultureName)
        {
            Precondition.NotEmpty(p_CultureFilesPath, "p_CultureFilesPath");
            Precondition.NotNull(p_CdnCultureFileNames, "p_CdnCultureFileNames");
            Precondition.NotEmpty(p_CurrentCultureName, "p_CurrentCultureName");

            // Unlike the method above, the CDN list is always used and local files are never read.
            return p_CultureFilesPath.EnsureEndsWithSlash() + GetBestMatchingCultureFileName(p_CdnCultureFileNames, p_CurrentCultureName) + ".js";
        }

        IList<string> GetLocalCultureFileNamesWithoutExtension(string p_CultureFilesPath)
        {
            // The cache is checked first and GetAll takes no path, so once it holds names they are
            // returned whatever p_CultureFilesPath is.
            var supportedLanguages = SupportedUiLanguagesCache.GetAll();
            if (!supportedLanguages.Any())
            {
                try
                {
                    string cultureFilesDirectoryPhysicalPath = m_FileUtil.MapPath(p_CultureFilesPath);
                    // Every file in the folder is taken with RemoveAtEnd(".js") applied, so
                    // "fr.min.js" becomes "fr.min" and is ranked as a minified file.
                    supportedLanguages = m_Directory.GetFiles(cultureFilesDirectoryPhysicalPath)
                                                           .Select(file => Path.GetFileName(file).RemoveAtEnd(".js"))
                                                           .ToList();

                    // Reached only when the listing succeeds, so a failed listing leaves the cache
                    // as it was.
                    SupportedUiLanguagesCache.Add(supportedLanguages);
                }
                catch (Exception e)
                {
                    // Any error is only logged at Debug level, and the empty list read from the
                    // cache is returned; without a CDN fallback that ends in "en".
                    s_Logger.Debug("An error has occurred while getting local culture file names for " + p_CultureFilesPath + ".", e);
                }
            }

            return supportedLanguages;
        }

        string GetBestMatchingCultureFileName(IList<string> p_CultureFileNames, string p_CurrentCultureName)
        {
            // Ranks each name, drops NoMatch and sorts by enum value, lowest first; OrderBy is
            // stable, so equal ranks keep list order, and an empty result yields "en".
            return p_CultureFileNames
                                    .Select(cultureFileName => new
                                                             {
                                                                 cultureFileName,
                                                                 matchingLevel = ComputeCultureCodeMatchingLevel(p_CurrentCultureName, cultureFileName)
                                                             })
                                    .Where(entry => entry.matchingLevel != CultureCodeMatchingLevel.NoMatch)
                                    .OrderBy(entry => entry.matchingLevel)
                                    .Select(entry => entry.cultureFileName)
                                    .DefaultIfEmpty("en")
                                    .First();
        }

        CultureCodeMatchingLevel ComputeCultureCodeMatchingLevel(string p_CurrentCultureName, string p_CultureFileName)

        {
            // For example, "fr-CA.min" is flagged as minified and compared as "fr-CA"; an exact
            // match, ignoring case, ranks above any two-letter match.
            bool cultureFileIsMinified = p_CultureFileName.EndsWithIgnoreCase(MinifiedFileExtension);
            string trimmedCultureFileName = p_CultureFileName.RemoveAtEnd(MinifiedFileExtension);

            if (trimmedCultureFileName.EqualsIgnoreCase(p_CurrentCultureName))
            {
                return (cultureFileIsMinified) ? CultureCodeMatchingLevel.ExactMatchMinified : CultureCodeMatchingLevel.ExactMatch;
            }

            return ComputeMatchingLevelForTwoLetters(p_CurrentCultureName, trimmedCultureFileName, cultureFileIsMinified);
        }

        CultureCodeMatchingLevel ComputeMatchingLevelForTwoLetters(string p_CurrentCultureName, string p_TrimmedCultureFileName, bool p_IsCultureFileMinified)
        {
            // An invalid current culture name gives "" here, which makes every file that is not an
            // exact match NoMatch.
            string currentCulture = GetTwoLetterCurrentCulture(p_CurrentCultureName);

            if (string.IsNullOrEmpty(currentCulture))
            {
                return CultureCodeMatchingLevel.NoMatch;
            }

            // A file named by the bare language code matches: current "fr-CA" matches file "fr".
            if (p_TrimmedCultureFileName.EqualsIgnoreCase(currentCulture))
            {
                return (p_IsCultureFileMinified) ? CultureCodeMatchingLevel.CurrentCultureTwoLettersMinified : CultureCodeMatchingLevel.CurrentCultureTwoLetters;
            }

            // A file for another region of the same language matches: current "fr-CA" matches file
            // "fr-FR"; an invalid file name yields "" and never matches here.
            if (GetTwoLetterSupportedLanguage(p_TrimmedCultureFileName).EqualsIgnoreCase(currentCulture))
            {
                return (p_IsCultureFileMinified) ? CultureCodeMatchingLevel.SupportedCultureTwoLettersMinified : CultureCodeMatchingLevel.SupportedCultureTwoLetters;
            }

            return CultureCodeMatchingLevel.NoMatch;
        }

        string GetTwoLetterCurrentCulture(string p_Language)
        {
            try
            {
                return GetTwoLetterISOLanguageName(p_Language);
            }
            catch (CultureNotFoundException)
            {
                s_Logger.Warn("Current language '" + p_Language + "' is not a valid culture code.");
            }

            return "";
        }

        string GetTwoLetterSupportedLanguage(string p_Language)
        {
            try
            {
                return GetTwoLetterISOLanguageName(p_Language);
            }
            catch (CultureNotFoundException)
            {
                s_Logger.Warn("Culture file '" + p_Language + ".js' uses a invalid culture code file name.");
            }

            return "";
        }

        string GetTwoLetterISOLanguageName(string p_Language)
        {
            // CultureInfo throws CultureNotFoundException for names it does not recognise; the two
            // callers above turn that into a warning and "".
            return new CultureInfo(p_Language).TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Declared best first, with each minified variant just ahead of its plain one;
        /// GetBestMatchingCultureFileName sorts by this order, so reordering the members changes
        /// which file wins.
        /// </summary>
        private enum CultureCodeMatchingLevel
        {
            ExactMatchMinified,
            ExactMatch,
            CurrentCultureTwoLettersMinified,
            CurrentCultureTwoLetters,
            SupportedCultureTwoLettersMinified,
            SupportedCultureTwoLetters,
            NoMatch
        }
    }
}
