/*
 * Obsolete contract answering analytics questions. With a Sitecore context it decides whether
 * analytics are on, given the user's choice, and gives the current page name, full path and site
 * name. The endpoint and user name need no context.
 */
using System;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IAnalyticsModel
  {
    bool AreAnalyticsEnabled(bool p_HasUserEnabledAnalytics, ISitecoreContext p_SitecoreContext);

    string GetAnalyticsCurrentPageName(ISitecoreContext p_SitecoreContext);

    string GetAnalyticsCurrentPageFullPath(ISitecoreContext p_SitecoreContext);

    string GetAnalyticsCurrentSiteName(ISitecoreContext p_SitecoreContext);

    string GetAnalyticsEndpoint();

    string GetAnalyticsUserName();

    bool IsContextAnalyticsEnabled(ISitecoreContext p_SitecoreContext);
  }
}
