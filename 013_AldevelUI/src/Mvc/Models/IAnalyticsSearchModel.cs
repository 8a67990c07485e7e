/*
 * Obsolete analytics view for a search component: separate enabled flags for general, Aldevel and
 * Sitecore analytics, a Sitecore REST URI, and context-free page, site, endpoint and user getters.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IAnalyticsSearchModel
  {
    bool AnalyticsEnabled { get; }
    bool AldevelAnalyticsEnabled { get; }

    string GetAnalyticsCurrentPageFullPath();
    string GetAnalyticsCurrentPageName();
    string GetAnalyticsCurrentSiteName();
    string GetAnalyticsEndpoint();
    string GetAnalyticsUser();
    bool SitecoreAnalyticsEnabled { get; }
    string SitecoreAnalyticsRestUri { get;  }
  }
}
