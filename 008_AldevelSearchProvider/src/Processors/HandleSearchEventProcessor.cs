using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider;
using Aldevel.Framework.Collections;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Processors
{
  /// <summary>
  /// Pipeline step that turns one SearchEvent into a PageEventData on the args, or marks the args
  /// to be ignored or invalid. The handlers are protected virtual so a subclass can change how any
  /// single event is recorded.
  /// </summary>
  public class HandleSearchEventProcessor : IProcessor<AldevelAnalyticsPipelineArgs>
  {
    /// <summary>
    /// Public so that code reading the recorded events can recognise clear-all records by their
    /// Data.
    /// </summary>
    public const string BREADCRUMB_CLEAR_ALL_DATA = "All facets were deselected";
    internal const string CONTEXT_REMOVE_DATA = "Context was removed";
    /// <summary>
    /// Metadata key read from SearchEvent.CustomMetadatas to name the context that was removed.
    /// </summary>
    internal const string CONTEXT_NAME_KEY = "contextName";

    /// <summary>
    /// object which handles each AnalyticsEvent to build the PageEventData
    /// </summary>
    private readonly IDictionary<AnalyticsPageEvent, Func<AldevelAnalyticsPipelineArgs, SearchEvent, AnalyticsPageEvent, PageEventData>>
        m_EventHandlers;

    /// <summary>
    /// Constructor.
    /// </summary>
    public HandleSearchEventProcessor()
    {
      // The table decides which handler builds each page event. A page event missing from it is
      // marked invalid in Process, so every new AnalyticsPageEvent must be added here. Several
      // events share one handler, for example every plain facet and breadcrumb event goes to
      // HandleFacetEvent.
      m_EventHandlers = new Dictionary<AnalyticsPageEvent, Func<AldevelAnalyticsPipelineArgs, SearchEvent, AnalyticsPageEvent, PageEventData>>
      {
        {
          AnalyticsPageEvent.BreadcrumbClearAll, HandleBreadcrumbClearAllEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbContext, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbClearAllFacets, HandleBreadcrumbClearAllEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbFacetRange, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.RecommendationBreadcrumbFacetRange, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbFacetNoFieldValue, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.BreadcrumbRemoveContext, HandleContextEvent
        },
        {
          AnalyticsPageEvent.DidYouMean, HandleDidYouMeanEvent
        },
        {
          AnalyticsPageEvent.RecommendationFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.RecommendationFacetRange, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.RecommendationFacetSort, HandleFacetSortEvent
        },
        {
          AnalyticsPageEvent.FacetSearch, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.QuanFacetDateRange, HandleFacetRangeEvent
        },
        {
          AnalyticsPageEvent.QuanFacetFixedRange, HandleFacetRangeEvent
        },
        {
          AnalyticsPageEvent.TriStateFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.FacetSort, HandleFacetSortEvent
        },
        {
          AnalyticsPageEvent.ResultsSort, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.StaticFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.StaticTriStateFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.Interface, HandleInterfaceEvent
        },
        {
          AnalyticsPageEvent.NoResults, HandleNoResultsEvent
        },
        {
          AnalyticsPageEvent.OmniboxSuggestion, HandleOmniboxSuggestionEvent
        },
        {
          AnalyticsPageEvent.RecommendationTriStateFacet, HandleFacetEvent
        },
        {
          AnalyticsPageEvent.Search, HandleQueryEvent
        },
        {
          AnalyticsPageEvent.OmniboxSearch, HandleOmniboxSuggestionEvent
        },
        {
          AnalyticsPageEvent.Query, HandleQueryEvent
        },
        {
          AnalyticsPageEvent.Sort, HandleSortEvent
        },
        {
          AnalyticsPageEvent.QuerySuggestion, HandleQueryEvent
        },
        {
          AnalyticsPageEvent.ClickRelatedQuery, HandleQueryEvent
        },
        {
          AnalyticsPageEvent.ClickTopQuery, HandleQueryEvent
        },
        {
          AnalyticsPageEvent.ClickRecentQuery, HandleQueryEvent
        },
      };
    }

    /// <summary>
    /// Process overload that expects a not-null AldevelAnalyticsPipelineArgs containing the AnalyticsEvent being processed,
    /// the related event page and the eventually-to-be-written event data.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    public virtual void Process(AldevelAnalyticsPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.AnalyticsData, () => p_Args.AnalyticsData);
      var searchEvent = p_Args.AnalyticsData as SearchEvent;
      if (searchEvent != null)
      {
        // The page event is resolved before the load check, but it is only used when the event is
        // not a load event.
        AnalyticsPageEvent pageEvent = PageEventMapper.GetPageEvent(searchEvent.ActionCause);
        // Load events are dropped before the handler lookup, so "interfaceLoad" and
        // "recommendationInterfaceLoad" are ignored even if the mapper resolves their cause to a
        // page event that has a handler.
        if (IsLoadEvent(searchEvent))
        {
          p_Args.IgnoreEvent = true;
        }
        else if (m_EventHandlers.ContainsKey(pageEvent))
        {
          // Whatever the handler returns replaces EventData; IgnoreEvent and IsValid are left as
          // they were on this path.
          p_Args.EventData = m_EventHandlers[pageEvent].Invoke(p_Args, searchEvent, pageEvent);
        }
        else
        {
          s_Logger.Warn("The event name \"{0}\" does not match with Search events.", searchEvent.ActionCause);
          // An unmatched cause only marks the args invalid and leaves EventData untouched. Args
          // whose AnalyticsData is not a SearchEvent skip this block entirely and stay unchanged.
          p_Args.IsValid = false;
        }
      }
      s_Logger.TraceExiting("Process");
    }

    /// <summary>
    /// Handles having deselecting every filter through a breadcrumb all (clear) event.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics (clear) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleBreadcrumbClearAllEvent(AldevelAnalyticsPipelineArgs p_Args,
                                                                  SearchEvent p_SearchEvent,
                                                                  AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleBreadcrumbClearAllEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      // Clearing all facets carries no value, so the key is just the action cause, and the text is
      // the fixed constant shared by both clear-all events.
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, "");
      data.Data = BREADCRUMB_CLEAR_ALL_DATA;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleBreadcrumbClearAllEvent");
      return data;
    }

    /// <summary>
    /// Handles having removed a context through a breadcrumb event.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleContextEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                       AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleContextEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      string contextName = null;
      // The context name is optional metadata. When it is absent, the key falls back to the bare
      // action cause, and Data is always the fixed removal text.
      if (p_SearchEvent.CustomMetadatas != null)
      {
        p_SearchEvent.CustomMetadatas.TryGetValue(CONTEXT_NAME_KEY, out contextName);
      }
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, contextName ?? "");
      data.Data = CONTEXT_REMOVE_DATA;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleContextEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking on a did you mean link.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics (DidYouMean) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleDidYouMeanEvent(AldevelAnalyticsPipelineArgs p_Args,
                                                           SearchEvent p_SearchEvent,
                                                           AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleDidYouMeanEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, p_SearchEvent.QueryText);
      data.Data = p_SearchEvent.QueryText;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleDidYouMeanEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking on a query suggestion.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics (query suggestion) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleQueryEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                     AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleQueryEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, p_SearchEvent.QueryText);
      data.Data = p_SearchEvent.QueryText;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleQueryEvent");
      return data;
    }

    /// <summary>
    /// Handles improved breadcrumb event.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleFacetEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                     AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleFacetEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      var facetEvent = new FacetEvent(p_SearchEvent, p_PageEvent);
      string facetId = GetFacetId(p_Args, facetEvent);
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, facetEvent.FacetValue);
      // Data pairs the possibly translated facet id with the raw value. For example, id "@color"
      // and value "red" give "@color:red" when no translator applies.
      data.Data = string.Format("{0}:{1}", facetId, facetEvent.FacetValue);
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleFacetEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking on a range facet.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleFacetRangeEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                          AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleFacetRangeEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      var rangeEvent = new FacetRangeEvent(p_SearchEvent, p_PageEvent);
      string facetId = GetFacetId(p_Args, rangeEvent);
      // The key holds the range as "start/end", while Data uses colons. For example, a facet
      // "@price" with range 10 to 20 gives the key suffix "10/20" and Data "@price:10:20", before
      // any translation of the id.
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, rangeEvent.FacetRangeStart + "/" + rangeEvent.FacetRangeEnd);
      data.Data = string.Format("{0}:{1}:{2}", facetId, rangeEvent.FacetRangeStart, rangeEvent.FacetRangeEnd);
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleFacetRangeEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking on a facet sorting option.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleFacetSortEvent(AldevelAnalyticsPipelineArgs p_Args,
                                                         SearchEvent p_SearchEvent,
                                                         AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleFacetSortEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      var facetSortEvent = new FacetSortEvent(p_SearchEvent, p_PageEvent);
      string facetId = GetFacetId(p_Args, facetSortEvent);
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, facetSortEvent.SortByCriteria);
      data.Data = string.Format("{0}:{1}", facetId, facetSortEvent.SortByCriteria);
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleFacetSortEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking a suggestion in Omnibox.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics (OmniboxSuggestion) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleOmniboxSuggestionEvent(AldevelAnalyticsPipelineArgs p_Args,
                                                                 SearchEvent p_SearchEvent,
                                                                 AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleOmniboxSuggestionEvent");
      var omniboxEvent = new OmniboxSuggestionEvent(p_SearchEvent);
      // This record is built directly instead of through BuildEventData, so its key does not start
      // with the action cause. It is the suggestions, then "=>", then the query text. This handler
      // also skips the null preconditions the other handlers check.
      var data = new PageEventData(p_PageEvent.GetSitecorePageEventName())
        {
          DataKey = omniboxEvent.Suggestions + "=>" + p_SearchEvent.QueryText,
          Data = p_SearchEvent.QueryText,
          Text = p_SearchEvent.QueryText,
          ItemId = p_SearchEvent.SitecoreItemId
        };

      s_Logger.TraceExiting("HandleOmniboxSuggestionEvent");
      return data;
    }

    /// <summary>
    /// Handles having opening and loading search interfaces.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics (interface) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleInterfaceEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                         AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleInterfaceEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      // For interface events, the interface name serves as both the key suffix and the readable
      // text.
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, p_SearchEvent.SearchInterface);
      data.Data = p_SearchEvent.SearchInterface;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleInterfaceEvent");
      return data;
    }

    /// <summary>
    /// Handles searches that did not return any result.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleNoResultsEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                         AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleNoResultsEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      // For empty results, the query text that returned nothing is recorded. An empty query leaves
      // the key as the bare action cause.
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, p_SearchEvent.QueryText);
      data.Data = p_SearchEvent.QueryText;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleNoResultsEvent");
      return data;
    }

    /// <summary>
    /// Handles clicking on a sorting option.
    /// </summary>
    /// <param name="p_Args">Container of the events to be handled by this processor</param>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <param name="p_PageEvent">AnalyticsEvent type representation of the Analytics  (Sort) page event</param>
    /// <returns>a valid PageEventData containing the analytics data</returns>
    protected virtual PageEventData HandleSortEvent(AldevelAnalyticsPipelineArgs p_Args, SearchEvent p_SearchEvent,
                                                    AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleSortEvent");
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      var sortEvent = new SortEvent(p_SearchEvent);
      string translatedSortCriteria;
      // Only criteria starting with '@' are field references that the translator can convert. The
      // direction words are stripped first so that only the field name is translated. Without a
      // translator, the criteria are kept as sent.
      if (p_Args.FieldNameTranslator != null &&
          sortEvent.SortByCriteria.StartsWith('@'.ToString(CultureInfo.InvariantCulture)))
      {
        translatedSortCriteria =
          p_Args.FieldNameTranslator.TranslateToSitecoreFormat(sortEvent.SortByCriteria.Replace("ascending", "").Replace("descending", ""));
      }
      else
      {
        translatedSortCriteria = sortEvent.SortByCriteria;
      }
      string sortBy = translatedSortCriteria;
      // The direction is appended after translation. Untranslated criteria that already contain
      // the direction word may therefore end up with it twice. When neither flag is set, nothing
      // is appended.
      if (sortEvent.IsFieldAscending)
      {
        sortBy += "ascending";
      }
      else if (sortEvent.IsFieldDescending)
      {
        sortBy += "descending";
      }
      PageEventData data = BuildEventData(p_SearchEvent, p_PageEvent, sortBy);
      data.Data = sortBy;
      data.Text = data.Data;

      s_Logger.TraceExiting("HandleSortEvent");
      return data;
    }

    /// <summary>
    /// Builds the common record: the data key is the action cause, optionally followed by "/" and a
    /// handler-chosen value, and the item is the event's SitecoreItemId. Callers fill Data and Text
    /// afterwards.
    /// </summary>
    protected virtual PageEventData BuildEventData(SearchEvent p_SearchEvent, AnalyticsPageEvent p_PageEvent,
                                                   string p_DataKeyValue)
    {
      s_Logger.TraceEntering("BuildEventData");
      Precondition.NotNull(p_SearchEvent, () => p_SearchEvent);
      Precondition.NotNull(p_PageEvent, () => p_PageEvent);
      string dataKeyValue = p_SearchEvent.ActionCause;
      // A null or empty key value leaves the key as the bare ActionCause, with no trailing "/".
      // For example, a cause "facetSelect" with value "red" gives "facetSelect/red", and with ""
      // gives "facetSelect".
      if (!string.IsNullOrEmpty(p_DataKeyValue))
      {
        dataKeyValue += "/" + p_DataKeyValue;
      }

      var data = new PageEventData(p_PageEvent.GetSitecorePageEventName())
        {
          DataKey = dataKeyValue,
          ItemId = p_SearchEvent.SitecoreItemId,
        };

      s_Logger.TraceExiting("BuildEventData");
      return data;
    }

    /// <summary>
    /// Determines whether the specified argument is a load event.
    /// </summary>
    /// <param name="p_SearchEvent">AnalyticsEvent being analyzed</param>
    /// <returns>
    /// <c>true</c> if the specified p_Search is load event; otherwise, <c>false</c>.
    /// </returns>
    private bool IsLoadEvent(SearchEvent p_SearchEvent)
    {
      // The comparison is exact and case-sensitive, and only these two causes count as loads.
      return p_SearchEvent.ActionCause == "interfaceLoad" || p_SearchEvent.ActionCause == "recommendationInterfaceLoad";
    }

    private static string GetFacetId(AldevelAnalyticsPipelineArgs p_Args, FacetEvent p_FacetEvent)
    {
      // Facet ids starting with '@' are translated to the Sitecore field format when a translator
      // is present. Any other id, or any id when no translator is set, is returned unchanged.
      if (p_Args.FieldNameTranslator != null && p_FacetEvent.FacetId.StartsWith('@'.ToString(CultureInfo.InvariantCulture)))
      {
        return p_Args.FieldNameTranslator.TranslateToSitecoreFormat(p_FacetEvent.FacetId);
      }
      return p_FacetEvent.FacetId;
    }

    /// <summary>
    /// Member - Logger
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
