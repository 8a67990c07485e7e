/*
 * Adapts the Sitecore analytics tracker to the framework's ITracker interface. The underlying
 * tracker is resolved on first use: the supplied one if non-null, otherwise a new DefaultTracker,
 * or UnavailablexDBTrackerProvider's instance if that constructor throws. RegisterPageEvent
 * normally attaches events to the current page. When the request is on the analytics site, it
 * instead uses the latest earlier page showing the event's item. Registration runs inside a
 * security disabler and throws when Sitecore returns null. Visit, profile and page-event reads
 * wrap Sitecore objects in the framework's own types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics.xDB.ObjectFactory.Providers;
using Aldevel.Framework.Databases;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Sitecore.Analytics;
using Sitecore.Analytics.Data;
using Sitecore.Analytics.Tracking;

namespace Aldevel.Analytics.xDB
{
  public class xDBTrackerWrapper : ITracker
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly Lazy<Sitecore.Analytics.ITracker> m_Tracker;
    private readonly ISecurityDisablerFactory m_SecurityDisablerFactory;
    /// <summary>
    /// Static, so the unavailable-xDB error is logged once per process rather than once per
    /// wrapper; the flag is set without locking.
    /// </summary>
    private static bool s_XdbUnavailableLogged;

    public ICurrentVisit CurrentVisit
    {
      get
      {
        ICurrentVisit result = null;

        // Returns null when there is no tracker or the tracker has no interaction.
        if ( m_Tracker.Value?.Interaction != null )
        {
          result = new CurrentInteractionWrapper( m_Tracker.Value?.Interaction );
        }

        return result;
      }
    }

    public bool IsActive
    {
      get
      {
        return m_Tracker.Value?.IsActive == true;
      }

      set
      {
        // Unlike the getter, the setter needs a resolved, non-null tracker.
        m_Tracker.Value.IsActive = value;
      }
    }

    public IEnumerable<IPageEvent> PageEvents
    {
      get
      {
        var pageEvents = new List<IPageEvent>();
        // Flattens the events of every page in the interaction, in page order, wrapping each
        // through PageEventDataProvider.
        foreach ( var page in m_Tracker.Value.Interaction.Pages )
        {
          pageEvents.AddRange( page.PageEvents.Select( PageEventDataProvider.GetInstance ) );
        }
        return pageEvents;
      }
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="xDBTrackerWrapper"/> class.
    /// </summary>
    public xDBTrackerWrapper() : this( new SitecoreFactoryWrapper(), Sitecore.Analytics.Tracker.Current, new SecurityDisablerFactory() )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="xDBTrackerWrapper"/> class.
    /// </summary>
    /// <param name="p_SitecoreFactory">The sitecore factory.</param>
    /// <param name="p_Tracker">The tracker to use.</param>
    public xDBTrackerWrapper( ISitecoreFactory p_SitecoreFactory, Sitecore.Analytics.ITracker p_Tracker ) : this( p_SitecoreFactory, p_Tracker, new SecurityDisablerFactory() )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="xDBTrackerWrapper"/> class.
    /// </summary>
    /// <param name="p_SitecoreFactory">The sitecore factory.</param>
    /// <param name="p_Tracker">The tracker.</param>
    /// <param name="p_SecurityDisablerFactory">The security disabler factory to use.</param>
    internal xDBTrackerWrapper( ISitecoreFactory p_SitecoreFactory, Sitecore.Analytics.ITracker p_Tracker, ISecurityDisablerFactory p_SecurityDisablerFactory )
    {
      Precondition.NotNull( p_SitecoreFactory, () => p_SitecoreFactory );
      Precondition.NotNull( p_SecurityDisablerFactory, () => p_SecurityDisablerFactory );

      m_SitecoreFactory = p_SitecoreFactory;
      // Deferring resolution means constructing the wrapper never creates a DefaultTracker. The
      // first read of m_Tracker.Value runs ResolveTracker, and later reads reuse its result.
      m_Tracker = new Lazy<Sitecore.Analytics.ITracker>( () => ResolveTracker( p_Tracker ) );
      m_SecurityDisablerFactory = p_SecurityDisablerFactory;
    }

    public IProfile GetProfile( string p_ProfileName )
    {
      Precondition.NotEmpty( p_ProfileName, () => p_ProfileName );
      // Names are compared case-insensitively. The first matching profile is returned, or null if
      // none matches.
      return CurrentVisit.Profiles.FirstOrDefault( profile => profile.ProfileName.Equals( p_ProfileName, StringComparison.OrdinalIgnoreCase ) );
    }

    /// <summary>
    /// Registers a page event in Sitecore.
    /// </summary>
    /// <returns>The page event, or null if no page matches it.</returns>
    /// <exception cref="ArgumentNullException">If the event is null.</exception>
    /// <exception cref="AnalyticsEventNotRegisteredException">If sitecore failed to register the event.</exception>
    public IPageEvent RegisterPageEvent( PageEventData p_Data )
    {
      s_Logger.TraceEntering( "RegisterPageEvent" );
      Precondition.NotNull( p_Data, () => p_Data );

      var result = GetPageEvent( p_Data );

      s_Logger.TraceExiting( "RegisterPageEvent" );
      return result;
    }

    private static Sitecore.Analytics.ITracker ResolveTracker( Sitecore.Analytics.ITracker p_Tracker )
    {
      if ( p_Tracker != null )
      {
        return p_Tracker;
      }

      try
      {
        // If this constructor throws, the catch below logs the failure once and returns the
        // provider's instance instead, so callers keep working with xDB disabled.
        return new DefaultTracker();
      }
      catch ( Exception exc )
      {
        if ( !s_XdbUnavailableLogged )
        {
          s_XdbUnavailableLogged = true;
          s_Logger.Error( $"{exc.Message}\n Could not create the Default xDB tracker. xDB will be disabled." );
        }

        return UnavailablexDBTrackerProvider.GetInstance();
      }
    }

    private IPageEvent GetPageEvent( PageEventData p_Data )
    {
      IPageEvent result = null;

      // Without a current page, no event is registered and null is returned.
      var currentPage = m_Tracker.Value.CurrentPage;

      if ( currentPage != null )
      {
        // On the analytics endpoint, the current page is the endpoint request itself, so the event
        // is moved to the page that showed the item.
        if ( IsCurrentSiteAnalyticsSite( currentPage ) )
        {
          // LastOrDefault picks the latest match; for example, if the item was shown on pages 2
          // and 5, page 5 gets the event.
          var matchingPage = m_Tracker.Value.Interaction.GetPages().LastOrDefault( page => page.Item.Id == p_Data.ItemId );
          if ( matchingPage != null )
          {
            result = RegisterPageEventInSitecore( matchingPage, p_Data );
          }
          else
          {
            s_Logger.Debug( "A page event was logged on the Analytics endpoint, but no previous page view corresponds to this event. It will be skipped." );
          }
        }
        else
        {
          result = RegisterPageEventInSitecore( currentPage, p_Data );
        }
      }

      return result;
    }

    private IPageEvent RegisterPageEventInSitecore( IPageContext p_PageContext, PageEventData p_Data )
    {
      Sitecore.Analytics.Model.PageEventData result;

      // The using block disposes the disabler even when the exception below is thrown, so security
      // is restored either way.
      using ( m_SecurityDisablerFactory.CreateSecurityDisabler() )
      {
        result = p_PageContext.Register( p_Data );

        if ( result == null )
        {
          var message = $"Sitecore could not register the page event '{p_Data.Name}'. Ensure the item exists under '/sitecore/System/Settings/Analytics/Page Events'.";
          s_Logger.Error( message );
          throw new AnalyticsEventNotRegisteredException( message );
        }
      }

      return PageEventDataProvider.GetInstance( result );
    }

    private bool IsCurrentSiteAnalyticsSite( ICurrentPageContext p_CurrentPageContext )
    {
      var analyticsSite = m_SitecoreFactory.GetSite( Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME );
      // This is a substring test: any URL containing the analytics site's virtual folder counts as
      // being on that site.
      return p_CurrentPageContext.Url.ToString().Contains( analyticsSite.VirtualFolder );
    }
  }
}
