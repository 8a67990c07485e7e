/*
 * Adapts Sitecore's static SiteContextFactory to ISiteContextFactory by wrapping each site context
 * or site info it returns. A lookup also logs a warning, once per site name, when the site's
 * target host name contains '|' or '*'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Sites;

namespace Aldevel.Framework.Sites
{
  public class SiteContextFactoryWrapper : ISiteContextFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Shared by every instance and guarded by the lock below. A name is added only after its
    /// warning is logged.
    /// </summary>
    private static HashSet<string> s_WarnedSiteNamesWithMultipleTargetHostName = new HashSet<string>();

    public ISiteContext GetSiteContext(string p_SiteName)
    {
      Precondition.NotEmpty(p_SiteName, () => p_SiteName);

      SiteContext siteContext = SiteContextFactory.GetSiteContext(p_SiteName);

      // The lock covers both the check and the add, so two threads cannot both warn for the same
      // name.
      lock (s_WarnedSiteNamesWithMultipleTargetHostName)
      if (siteContext != null && !s_WarnedSiteNamesWithMultipleTargetHostName.Contains(p_SiteName))
      {
        if (siteContext.TargetHostName.Contains('|') || siteContext.TargetHostName.Contains('*'))
        {
          s_Logger.Warn("The site '" + p_SiteName + "' contains multiple targetHostName '" + siteContext.TargetHostName + "', which is not recommended.");
          s_WarnedSiteNamesWithMultipleTargetHostName.Add(p_SiteName);
        }
      }

      if (siteContext == null)
      {
        return null;
      }
      return new SiteContextWrapper(siteContext);
    }

    public IEnumerable<ISiteInfo> GetSites()
    {
      if (SiteContextFactory.Sites == null)
      {
        return Enumerable.Empty<ISiteInfo>();
      }

      // Select is lazy, so the wrappers are built anew on each enumeration.
      IEnumerable<ISiteInfo> sites = SiteContextFactory.Sites.Select(site => new SiteInfoWrapper(site));

      return sites;
    }
  }
}
