/*
 * Answers feature questions about the running Sitecore instance by mapping each feature onto the
 * version flags of a SitecoreVersionResolver built from an IAbout source. Each answer is computed
 * on every call, but the version itself is parsed only once inside that resolver. When the version
 * cannot be read, every flag is false. Positively phrased checks then return false, while the
 * negated ones, HasControlPanelInsideShell and
 * SupportIndexFieldStorageValueFormatterInSitecoreIndexableItem, return true.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using ILogger = Aldevel.Framework.Log.ILogger;

namespace Aldevel.Framework.Compatibility
{
  public class SitecoreFeaturesResolver : ISitecoreFeaturesResolver
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly SitecoreVersionResolver m_SitecoreVersion;

    public SitecoreFeaturesResolver()
      : this(new AboutWrapper())
    {
    }

    public SitecoreFeaturesResolver(IAbout p_SitecoreAbout)
    {
      Precondition.NotNull(p_SitecoreAbout, () => p_SitecoreAbout);

      m_SitecoreVersion = new SitecoreVersionResolver(p_SitecoreAbout);
    }

    #region ISitecoreFeaturesResolver

    public bool SupportFieldsInDocumentOptions()
    {
      // IsSitecore81AndUp is true for any 8.x except 8.0, and for any 9.x or 10.x.
      return m_SitecoreVersion.IsSitecore81AndUp;
    }

    public bool HasSitecoreConfigFile()
    {
      return m_SitecoreVersion.IsSitecore81AndUp;
    }

    public bool SupportAddComputedIndexFieldOnDocumentOptions()
    {
      return m_SitecoreVersion.IsSitecore81AndUp;
    }

    public bool SupportAddFromTemplateProcessor()
    {
      return m_SitecoreVersion.IsSitecore81AndUp;
    }

    public bool SupportExperienceEditor()
    {
      // Excludes 7.x and an unreadable version.
      return m_SitecoreVersion.IsSitecore8X || m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportExperienceEditorPageMode()
    {
      // True for 8.2, 9.x and 10.x, but not for 8.0 or 8.1.
      return m_SitecoreVersion.IsSitecore82 || m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool HasControlPanelInsideShell()
    {
      // From 8.0 the control panel is a page of its own, outside the desktop shell.
      return !m_SitecoreVersion.IsSitecore8X && !m_SitecoreVersion.IsSitecore9X && !m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportExperienceEditorWithPrototypeJsConflict()
    {
      return m_SitecoreVersion.IsSitecore80;
    }

    public bool SupportIndexConfigurationVirtualFieldsProperty()
    {
      return m_SitecoreVersion.IsSitecore82 || m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportIndexFieldStorageValueFormatterInSitecoreIndexableItem()
    {
      // False for 9.1, 9.2, 9.3 and any 10.x; true otherwise, for example for 8.2 or 9.0.
      return !m_SitecoreVersion.IsSitecore91X && !m_SitecoreVersion.IsSitecore92X && !m_SitecoreVersion.IsSitecore93X && !m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportTrackingIndexingContextInterface()
    {
      s_Logger.TraceEntering("SupportTrackingIndexingContextInterface");

      // IsSitecore81Update2AndUp compares the numeric revision with 160302, so 8.1 at revision
      // 160302 or later passes. Any 9.x or 10.x passes whatever its revision.
      var isSupported = m_SitecoreVersion.IsSitecore81Update2AndUp ||
                        m_SitecoreVersion.IsSitecore82 ||
                        m_SitecoreVersion.IsSitecore9X ||
                        m_SitecoreVersion.IsSitecore10X;

      s_Logger.TraceExiting("SupportTrackingIndexingContextInterface");
      return isSupported;
    }

    public bool SupportUpdateContextDeleteWithExecutionContexts()
    {
      return m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportxDb()
    {
      return m_SitecoreVersion.IsSitecore8X || m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportxDbSettings()
    {
      return m_SitecoreVersion.IsSitecore81AndUp || m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    public bool SupportRulesBasedConfiguration()
    {
      return m_SitecoreVersion.IsSitecore9X || m_SitecoreVersion.IsSitecore10X;
    }

    #endregion ISitecoreFeaturesResolver
  }
}
