/*
 * Resolves event-name strings from the search interface into AnalyticsPageEvent values through one
 * case-insensitive dictionary built once in the static constructor. Older names from
 * GetLegacyEventMappings are loaded first and the current AldevelEvents names second, so on any
 * shared key the current mapping wins. Several names fold into one value, such as every pager
 * action into Pager. A name found in neither list resolves to UnknownEvent instead of failing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.Analytics.Events
{
    public static class PageEventMapper
    {
        /// <summary>
        /// Shared by all callers and written only in the static constructor, so later lookups read
        /// a fixed dictionary.
        /// </summary>
        private static readonly IDictionary<string, AnalyticsPageEvent> s_Mappings;

        static PageEventMapper()
        {
            // OrdinalIgnoreCase makes "FacetSelect", "facetselect" and "FACETSELECT" the same key,
            // all resolving to FacetSelect.
            s_Mappings = new Dictionary<string, AnalyticsPageEvent>(StringComparer.OrdinalIgnoreCase);

            foreach (KeyValuePair<string, AnalyticsPageEvent> mapping in GetLegacyEventMappings())
            {
                // The indexer overwrites instead of throwing. A name present in both lists, or
                // differing only in case, is therefore allowed, and the later assignment decides.
                s_Mappings[mapping.Key] = mapping.Value;
            }

            foreach (KeyValuePair<string, AnalyticsPageEvent> eventMapping in GetEventMappings())
            {
                s_Mappings[eventMapping.Key] = eventMapping.Value;
            }
        }

        /// <summary>
        /// Extension on string. For example, "pagerScrolling".GetPageEvent() returns Pager, and
        /// "openDocument" returns DocumentOpen through the legacy list. "errors" returns
        /// UnknownEvent because no list holds it. Null or empty names are stopped by
        /// Precondition.NotEmpty before the lookup.
        /// </summary>
        public static AnalyticsPageEvent GetPageEvent(this string p_EventName)
        {
            Precondition.NotEmpty(p_EventName, () => p_EventName);

            AnalyticsPageEvent pageEvent;

            // A miss returns UnknownEvent, so callers must handle that value themselves;
            // AnalyticsPageEventExtensions has no table entry for it and falls back to the text
            // "UnknownEvent".
            if (!s_Mappings.TryGetValue(p_EventName, out pageEvent))
            {
                return AnalyticsPageEvent.UnknownEvent;
            }

            return pageEvent;
        }

        /// <summary>
        /// Each call builds a new dictionary, used only to seed s_Mappings. Its initializer calls
        /// Add with the default case-sensitive comparer, so listing the same constant twice throws.
        /// That fails the static constructor, and every later use of PageEventMapper then throws
        /// TypeInitializationException.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, AnalyticsPageEvent>> GetEventMappings()
        {
            // The values are AnalyticsPageEvent members, so names that share one, like the four
            // pager names, can no longer be told apart downstream. FacetEvent, for example, reads
            // OmniboxFacet as Select even when the incoming name was an omnibox deselect or
            // exclude.
            return new Dictionary
            <string, AnalyticsPageEvent>
                   {
                       {AldevelEvents.BREADCRUMB_ADVANCED_SEARCH, AnalyticsPageEvent.BreadcrumbAdvancedSearch},
                       {AldevelEvents.BREADCRUMB_FACET, AnalyticsPageEvent.BreadcrumbFacet},
                       {AldevelEvents.BREADCRUMB_RESET_ALL, AnalyticsPageEvent.BreadcrumbResetAll},
                       {AldevelEvents.CATEGORY_FACET_BREADCRUMB, AnalyticsPageEvent.CategoryFacetBreadcrumb},
                       {AldevelEvents.CATEGORY_FACET_CLEAR, AnalyticsPageEvent.CategoryFacetClear},
                       {AldevelEvents.CATEGORY_FACET_RELOAD, AnalyticsPageEvent.CategoryFacetReload},
                       {AldevelEvents.CATEGORY_FACET_SELECT, AnalyticsPageEvent.CategoryFacetSelect},
                       {AldevelEvents.CONTEXT_REMOVE, AnalyticsPageEvent.ContextRemove},
                       {AldevelEvents.DID_YOU_MEAN_AUTOMATIC, AnalyticsPageEvent.DidYouMean},
                       {AldevelEvents.DID_YOU_MEAN_CLICK, AnalyticsPageEvent.DidYouMean},
                       {AldevelEvents.DOCUMENT_FIELD, AnalyticsPageEvent.DocumentField}, 
                       {AldevelEvents.DOCUMENT_OPEN, AnalyticsPageEvent.DocumentOpen},
                       {AldevelEvents.DOCUMENT_QUICKVIEW, AnalyticsPageEvent.DocumentQuickview},
                       {AldevelEvents.DOCUMENT_TAG, AnalyticsPageEvent.DocumentTag},
                       {AldevelEvents.ERROR_BACK, AnalyticsPageEvent.ErrorBack},
                       {AldevelEvents.ERROR_CLEAR_QUERY, AnalyticsPageEvent.ErrorClearQuery},
                       {AldevelEvents.ERROR_RETRY, AnalyticsPageEvent.ErrorRetry},
                       {AldevelEvents.FACET_CLEAR_ALL, AnalyticsPageEvent.FacetClearAll},
                       {AldevelEvents.FACET_DESELECT, AnalyticsPageEvent.FacetDeselect},
					   {AldevelEvents.FACET_RANGE_GRAPH, AnalyticsPageEvent.FacetRangeGraph},
					   {AldevelEvents.FACET_RANGE_SLIDER, AnalyticsPageEvent.FacetRangeSlider},
                       {AldevelEvents.FACET_EXCLUDE, AnalyticsPageEvent.FacetExclude},
                       {AldevelEvents.FACET_SEARCH, AnalyticsPageEvent.FacetSearch},
                       {AldevelEvents.FACET_SELECT, AnalyticsPageEvent.FacetSelect},
                       {AldevelEvents.FACET_SELECT_ALL, AnalyticsPageEvent.FacetSelect},
                       {AldevelEvents.FACET_SORT_VALUES, AnalyticsPageEvent.FacetSort},
                       {AldevelEvents.FACET_TOGGLE, AnalyticsPageEvent.FacetToggle},
                       {AldevelEvents.FACET_UNEXCLUDE, AnalyticsPageEvent.FacetUnexclude},
                       {AldevelEvents.INTERFACE_CHANGE, AnalyticsPageEvent.InterfaceChange},
                       {AldevelEvents.NO_RESULTS_BACK, AnalyticsPageEvent.NoResultsBack},
			           {AldevelEvents.OMNIBOX_ANALYTICS, AnalyticsPageEvent.OmniboxAnalytics},
			           {AldevelEvents.OMNIBOX_FACET, AnalyticsPageEvent.OmniboxFacet},
			           {AldevelEvents.OMNIBOX_FACET_DESELECT, AnalyticsPageEvent.OmniboxFacet},
			           {AldevelEvents.OMNIBOX_FACET_EXCLUDE, AnalyticsPageEvent.OmniboxFacet},
			           {AldevelEvents.OMNIBOX_FACET_SELECT, AnalyticsPageEvent.OmniboxFacet},
			           {AldevelEvents.OMNIBOX_FACET_UNEXCLUDE, AnalyticsPageEvent.OmniboxFacet},
			           {AldevelEvents.OMNIBOX_FIELD, AnalyticsPageEvent.OmniboxField},
			           {AldevelEvents.OMNIBOX_FROM_LINK, AnalyticsPageEvent.OmniboxFromLink},
			           {AldevelEvents.PAGER_NEXT, AnalyticsPageEvent.Pager},
			           {AldevelEvents.PAGER_NUMBER, AnalyticsPageEvent.Pager},
			           {AldevelEvents.PAGER_PREVIOUS, AnalyticsPageEvent.Pager},
			           {AldevelEvents.PAGER_SCROLLING, AnalyticsPageEvent.Pager},
			           {AldevelEvents.QUERY_ERROR, AnalyticsPageEvent.QueryError},
                       {AldevelEvents.RECOMMENDATION,AnalyticsPageEvent.Recommendation},
                       {AldevelEvents.RECOMMENDATION_OPEN, AnalyticsPageEvent.RecommendationOpen},
                       {AldevelEvents.RESULTS_SORT, AnalyticsPageEvent.ResultSort},
                       {AldevelEvents.SEARCHBOX_AS_YOU_TYPE, AnalyticsPageEvent.SearchboxAsYouType},
                       {AldevelEvents.SEARCHBOX_CLEAR, AnalyticsPageEvent.SearchboxClear},
			           {AldevelEvents.SEARCH_FROM_LINK, AnalyticsPageEvent.SearchFromLink},
			           {AldevelEvents.SEARCHBOX_SUBMIT, AnalyticsPageEvent.SearchboxSubmit}
                   };
        }

        /// <summary>
        /// Extra names that also resolve: "searchButtonClicked" and "searchEnter" both give
        /// SearchboxSubmit, and "pageChange" and "pageNumber" both give Pager. These load first, so
        /// a current name with the same key would replace them.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, AnalyticsPageEvent>> GetLegacyEventMappings()
        {
            return new Dictionary
            <string, AnalyticsPageEvent>
                   {
                       {"clearQueryBox", AnalyticsPageEvent.SearchboxClear},
                       {"facetBreadcrumbClick", AnalyticsPageEvent.BreadcrumbFacet},
                       {"facetClick", AnalyticsPageEvent.FacetSelect},
                       {"facetSelectionInOmnibox", AnalyticsPageEvent.OmniboxFacet},
                       {"fieldValueClick", AnalyticsPageEvent.DocumentField},
                       {"openCachedDocument", AnalyticsPageEvent.DocumentQuickview},
                       {"openDocument", AnalyticsPageEvent.DocumentOpen},
                       {"pageChange", AnalyticsPageEvent.Pager},
                       {"pageNumber", AnalyticsPageEvent.Pager},
                       {"resetAllValuesFromBreadcrumb", AnalyticsPageEvent.BreadcrumbResetAll},
                       {"searchAsYouType", AnalyticsPageEvent.SearchboxAsYouType},
                       {"searchButtonClicked", AnalyticsPageEvent.SearchboxSubmit},
                       {"searchEnter", AnalyticsPageEvent.SearchboxSubmit}
                   };
        }
    }
}
