/*
 * Adapts a Sitecore SiteContext to ISiteContext. Simple properties are forwarded, and databases
 * are wrapped in DatabaseWrapper. Scheme and host properties call SiteContextUtilities with a
 * fresh SiteInfoWrapper on every access, so the server-URL fallback is worked out again each time
 * and never cached. The internal constructor accepts an IUrlUtilities, while the public one
 * creates a new UrlUtilities.
 */
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Sites;

namespace Aldevel.Framework.Sites
{
  public class SiteContextWrapper : ISiteContext
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly SiteContext m_SiteContext;
    private readonly IUrlUtilities m_UrlUtilities;

    public SiteContextWrapper(SiteContext p_SiteContext)
      : this(p_SiteContext, new UrlUtilities())
    {
    }

    internal SiteContextWrapper(SiteContext p_SiteContext, IUrlUtilities p_UrlUtilities)
    {
      Precondition.NotNull(p_SiteContext, () => p_SiteContext);
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
      
      m_SiteContext = p_SiteContext;
      m_UrlUtilities = p_UrlUtilities;
    }

    #region Implementation of ISiteContext

    public IDatabaseWrapper ContentDatabase
    {
      get
      {
        // When ContentDatabase is null, null is returned rather than a wrapper around it.
        if (m_SiteContext.ContentDatabase == null)
        {
          return null;
        }
        return new DatabaseWrapper(m_SiteContext.ContentDatabase);
      }
    }

    public IDatabaseWrapper Database
    {
      get { return new DatabaseWrapper(m_SiteContext.Database); }
    }

    public string Name
    {
      get { return m_SiteContext.Name; }
    }

    /// <summary>
    /// Exposes the raw Sitecore object; SiteContextSwitcherFactory uses it to build a switcher.
    /// </summary>
    public SiteContext SiteContext
    {
      get { return m_SiteContext; }
    }

    public string VirtualFolder
    {
      get { return m_SiteContext.VirtualFolder; }
    }
    
    public string Scheme
    {
      get { return SiteContextUtilities.GetScheme(new SiteInfoWrapper(m_SiteContext.SiteInfo), m_UrlUtilities); }
    }

    public string TargetHostName
    {
      get { return SiteContextUtilities.GetTargetHostName(new SiteInfoWrapper(m_SiteContext.SiteInfo), m_UrlUtilities); }
    }

    public string FullTargetHostName
    {
      get { return SiteContextUtilities.GetFullTargetHostName(new SiteInfoWrapper(m_SiteContext.SiteInfo), m_UrlUtilities); }
    }
    #endregion
  }
}
