/*
 * Read-only adapter that exposes selected Sitecore SiteInfo settings through ISiteInfo, so code
 * such as SiteContextUtilities can take any ISiteInfo. Every property reads straight from the
 * wrapped SiteInfo on each access.
 */
using Aldevel.Framework.CNL;
using Sitecore.Web;

namespace Aldevel.Framework.Sites
{
  public class SiteInfoWrapper : ISiteInfo
  {
    private readonly SiteInfo m_SiteInfo;

    public string ContentLanguage
    {
      get { return m_SiteInfo.ContentLanguage; }
    }

    public string ContentStartItem
    {
      get { return m_SiteInfo.ContentStartItem; }
    }

    public bool IsActive
    {
      get { return m_SiteInfo.IsActive; }
    }

    public string Language
    {
      get { return m_SiteInfo.Language; }
    }

    public string Name
    {
      get { return m_SiteInfo.Name; }
    }

    public string RootPath
    {
      get { return m_SiteInfo.RootPath; }
    }

    public string StartItem
    {
      get { return m_SiteInfo.StartItem; }
    }

    /// <summary>
    /// When this is null or empty, SiteContextUtilities falls back to the scheme of the server URL.
    /// </summary>
    public string Scheme
    {
      get { return m_SiteInfo.Scheme; }
    }

    public string TargetHostName
    {
      get { return m_SiteInfo.TargetHostName; }
    }

    public SiteInfoWrapper(SiteInfo p_SiteInfo)
    {
      Precondition.NotNull(p_SiteInfo, () => p_SiteInfo);

      m_SiteInfo = p_SiteInfo;
    }
  }
}
