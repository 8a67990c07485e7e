/*
 * Stops page views on the analytics site from being recorded. During tracker initialisation, the
 * current page is cancelled when its URL contains the virtual folder of the site named by
 * ANALYTICS_SITE_NAME.
 */
using System;
using Aldevel.Framework.Databases;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Pipelines.InitializeTracker;

namespace Aldevel.Analytics.xDB.Processors
{
  public class IgnoreAnalyticsEndpointVisitsProcessor : InitializeTrackerProcessor
  {
    private readonly ISitecoreFactory m_SitecoreFactory;

    public IgnoreAnalyticsEndpointVisitsProcessor()
    {
      m_SitecoreFactory = new SitecoreFactoryWrapper();
    }

    public override void Process( InitializeTrackerArgs p_Args )
    {
      Precondition.NotNull( p_Args, () => p_Args );
      var analyticsSite = m_SitecoreFactory.GetSite( Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME );
      var currentPage = p_Args.Session.Interaction.CurrentPage;
      // A missing current page or a missing analytics site skips the check and leaves the page
      // tracked.
      if ( currentPage != null && analyticsSite != null && currentPage.Url.ToString().Contains( analyticsSite.VirtualFolder ) )
      {
        currentPage.Cancel();
      }
    }
  }
}
