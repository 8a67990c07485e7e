/*
 * Turns a search event arriving in the analytics pipeline into Sitecore page-event data. Process
 * maps the event's action cause to a page event. For a link-triggered search it also tracks a page
 * event straight away through the event tracker. For any recognised search cause it stores a fresh
 * PageEventData on the arguments, named by whether the search found results. BuildPageEventData
 * fills both objects from the query text and item id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.Analytics.xDB.Processors
{
  /// <summary>
  /// Processor to handle search events, when triggered by Sitecore client-side messages.
  /// </summary>
  public class HandleSitecoreSearchEventProcessor : IProcessor<AldevelAnalyticsPipelineArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

    /// <summary>
    /// Causes that only set the pipeline's event data. Link searches are kept in a separate list
    /// because they are also tracked directly.
    /// </summary>
    private readonly IEnumerable<AnalyticsPageEvent> m_SearchesPageEvents = new List<AnalyticsPageEvent>
    {
      AnalyticsPageEvent.NoResultsBack,
      AnalyticsPageEvent.SearchQuerySubmit
    };

    private readonly IEnumerable<AnalyticsPageEvent> m_SearchesFromLinkPageEvents = new List<AnalyticsPageEvent>
    {
      AnalyticsPageEvent.SearchQueryLink
    };

    /// <summary>
    /// Handles <see cref="SearchEvent" />.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    /// <exception cref="ArgumentNullException">On null arguments.</exception>
    public void Process( AldevelAnalyticsPipelineArgs p_Args )
    {
      s_Logger.TraceEntering( "Process" );
      Precondition.NotNull( p_Args, () => p_Args );
      Precondition.NotNull( p_Args.AnalyticsData, () => p_Args.AnalyticsData );

      // Any other kind of analytics data leaves the arguments untouched.
      var searchEvent = p_Args.AnalyticsData as SearchEvent;

      if ( searchEvent != null )
      {
        var pageEvent = PageEventMapper.GetPageEvent( searchEvent.ActionCause );

        if ( m_SearchesFromLinkPageEvents.Contains( pageEvent ) )
        {
          p_Args.EventTracker.Track( BuildPageEventData( searchEvent, pageEvent.GetSitecorePageEventName() ) );
        }

        // Link searches pass this check too, so they are both tracked under their own Sitecore
        // name and stored as event data.
        if ( m_SearchesPageEvents.Contains( pageEvent ) || m_SearchesFromLinkPageEvents.Contains( pageEvent ) )
        {
          // Zero or fewer results picks the no-hits name; for example, 3 results gives "Search"
          // and 0 gives "No Search Hits Found".
          var pageName = searchEvent.NumberOfResults > 0 ? "Search" : "No Search Hits Found";

          p_Args.EventData = BuildPageEventData( searchEvent, pageName );
          // Text copies Data, which BuildPageEventData set to the query text.
          p_Args.EventData.Text = p_Args.EventData.Data;
        }
      }
      s_Logger.TraceExiting( "Process" );
    }

    private PageEventData BuildPageEventData( SearchEvent p_SearchEvent, string p_PageEventName )
    {
      return new PageEventData( p_PageEventName )
      {
        Data = p_SearchEvent.QueryText,
        DataKey = p_SearchEvent.QueryText,
        ItemId = p_SearchEvent.SitecoreItemId,
      };
    }
  }
}
