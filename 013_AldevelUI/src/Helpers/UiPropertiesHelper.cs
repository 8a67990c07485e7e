/*
 * Chooses a culture name the UI supports by trying the current culture name, then the two-letter
 * ISO name, then falling back to "en". A name counts as supported if SupportedUiLanguagesCache
 * holds it or a matching "<name>.js" file is found in the cultures folder. Names found on disk are
 * added to the cache; names that are not found are never cached.
 */
using System.Linq;
using System.Reflection;
using System.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Caches;

namespace Aldevel.UI.Helpers
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class UiPropertiesHelper : IUiPropertiesHelper
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IFileUtil m_FileUtil;
    private readonly IDirectory m_Directory;
    private const string m_CulturesFolder = "/Aldevel/js/cultures/";

    public UiPropertiesHelper(ISitecoreContext p_SitecoreContext, IFileUtil p_FileUtil, IDirectory p_Directory)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_FileUtil, () => p_FileUtil);
      Precondition.NotNull(p_Directory, () => p_Directory);

      m_SitecoreContext = p_SitecoreContext;
      m_FileUtil = p_FileUtil;
      m_Directory = p_Directory;
    }

    public string GetAldevelUiSupportedCultureName()
    {
      s_Logger.TraceEntering(nameof(GetAldevelUiSupportedCultureName));
      var language = m_SitecoreContext.GetCurrentCultureName();
      // A null or empty name skips the lookup, so with "fr-CA" unsupported the method next tries
      // "fr".
      var isSupported = !string.IsNullOrEmpty(language) && IsCultureSupported(language);

      if (!isSupported)
      {
        language = m_SitecoreContext.GetTwoLetterISOCultureName();
        isSupported = !string.IsNullOrEmpty(language) && IsCultureSupported(language);
      }

      if (!isSupported)
      {
        // Default to english if the user culture is not supported
        language = "en";
      }

      s_Logger.TraceExiting(nameof(GetAldevelUiSupportedCultureName));
      return language;
    }

    private bool IsCultureSupported(string p_CultureName)
    {
      // Only hits are cached, so an unsupported name repeats the directory scan on every call.
      var isSupported = SupportedUiLanguagesCache.Contains(p_CultureName);
      if (!isSupported)
      {
        isSupported = CheckIfLanguageExistsOnDisk(p_CultureName);
        if (isSupported)
        {
          SupportedUiLanguagesCache.Add(p_CultureName);
        }
      }

      return isSupported;
    }

    private bool CheckIfLanguageExistsOnDisk(string p_Language)
    {
      bool isSupported = false;
      try
      {
        var cultureDirectory = m_FileUtil.MapPath(m_CulturesFolder);
        // The mapped folder prefix is stripped from each returned path before a case-insensitive
        // match against p_Language + ".js", so "FR.js" matches "fr".
        isSupported = m_Directory.GetFiles(cultureDirectory)
            .Select(fileName => fileName.RemoveAtStart(cultureDirectory))
            .Any(fileName => fileName.EqualsIgnoreCase(p_Language + ".js"));
      }
      catch (SecurityException se)
      {
        // A SecurityException leaves isSupported false, so the culture is treated as unsupported;
        // other exceptions are not caught here.
        s_Logger.Debug(string.Format("The culture file folder: {0} could not be reached.", m_CulturesFolder), se);
      }
      return isSupported;
    }
  }
}
