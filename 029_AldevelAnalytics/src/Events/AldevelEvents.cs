/*
 * Holds the event-name strings the search interface reports, as constants that PageEventMapper
 * turns into AnalyticsPageEvent values. Several strings here fold into one value there. A new
 * constant needs a matching entry in that mapper, or it resolves to UnknownEvent.
 */
namespace Aldevel.Analytics.Events
{
    /// <summary>
    /// The lookup that reads these values ignores case, so two constants differing only in letter
    /// case would land on the same key.
    /// </summary>
    public static class AldevelEvents
    {
        public const string BREADCRUMB_ADVANCED_SEARCH = "breadcrumbAdvancedSearch";
        public const string BREADCRUMB_FACET = "breadcrumbFacet";
        public const string BREADCRUMB_RESET_ALL = "breadcrumbResetAll";
        public const string CATEGORY_FACET_BREADCRUMB = "categoryFacetBreadcrumb";
        public const string CATEGORY_FACET_CLEAR = "categoryFacetClear";
        public const string CATEGORY_FACET_RELOAD = "categoryFacetReload";
        public const string CATEGORY_FACET_SELECT = "categoryFacetSelect";
        public const string CONTEXT_REMOVE = "contextRemove";
        /// <summary>
        /// DID_YOU_MEAN_AUTOMATIC and DID_YOU_MEAN_CLICK differ only as strings here; once mapped,
        /// both become DidYouMean and share one Sitecore name.
        /// </summary>
        public const string DID_YOU_MEAN_AUTOMATIC = "didyoumeanAutomatic";
        public const string DID_YOU_MEAN_CLICK = "didyoumeanClick";
        public const string DOCUMENT_FIELD = "documentField";
        public const string DOCUMENT_OPEN = "documentOpen";
        public const string DOCUMENT_QUICKVIEW = "documentQuickview";
        public const string DOCUMENT_TAG = "documentTag";
        public const string ERROR_BACK = "errorBack";
        public const string ERROR_CLEAR_QUERY = "errorClearQuery";
        public const string ERROR_RETRY = "errorRetry";
        /// <summary>
        /// Of ERROR_ACTION_TYPE, NO_RESULTS_ACTION_TYPE and QUERY_ERROR, only "query" is a key in
        /// PageEventMapper, so passing "errors" or "noResults" as an event name gives UnknownEvent.
        /// </summary>
        public const string ERROR_ACTION_TYPE = "errors";
        public const string FACET_CLEAR_ALL = "facetClearAll";
        public const string FACET_DESELECT = "facetDeselect";
        public const string FACET_EXCLUDE = "facetExclude";
        public const string FACET_RANGE_GRAPH = "facetRangeGraph";
        public const string FACET_RANGE_SLIDER = "facetRangeSlider";
        public const string FACET_SEARCH = "facetSearch";
        public const string FACET_SORT_VALUES = "facetSortValues";
        public const string FACET_SELECT = "facetSelect";
        /// <summary>
        /// Select-all is recorded as an ordinary FacetSelect.
        /// </summary>
        public const string FACET_SELECT_ALL = "facetSelectAll";
        public const string FACET_TOGGLE = "facetToggle";
        public const string FACET_UNEXCLUDE = "facetUnexclude";
        public const string INTERFACE_CHANGE = "interfaceChange";
        public const string INTERFACE_LOAD = "interfaceLoad";
        public const string NO_RESULTS_ACTION_TYPE = "noResults";
        public const string NO_RESULTS_BACK = "noResultsBack";
        public const string OMNIBOX_ANALYTICS = "omniboxAnalytics";
        /// <summary>
        /// All five omnibox facet names, including deselect and exclude, map to the one
        /// OmniboxFacet event.
        /// </summary>
        public const string OMNIBOX_FACET = "omniboxFacet";
        public const string OMNIBOX_FACET_DESELECT = "omniboxFacetDeselect";
        public const string OMNIBOX_FACET_EXCLUDE = "omniboxFacetExclude";
        public const string OMNIBOX_FACET_SELECT = "omniboxFacetSelect";
        public const string OMNIBOX_FACET_UNEXCLUDE = "omniboxFacetUnexclude";
        public const string OMNIBOX_FIELD = "omniboxField";
        public const string OMNIBOX_FROM_LINK = "omniboxFromLink";
        /// <summary>
        /// Next, number, previous and scrolling all map to the one Pager event.
        /// </summary>
        public const string PAGER_NEXT = "pagerNext";
        public const string PAGER_NUMBER = "pagerNumber";
        public const string PAGER_PREVIOUS = "pagerPrevious";
        public const string PAGER_SCROLLING = "pagerScrolling";
        public const string QUERY_ERROR = "query";
        public const string RECOMMENDATION = "recommendation";
        public const string RECOMMENDATION_INTERFACE_LOAD = "recommendationInterfaceLoad";
        public const string RECOMMENDATION_OPEN = "recommendationOpen";
        public const string RESULTS_SORT = "resultsSort";
        public const string SEARCHBOX_AS_YOU_TYPE = "searchboxAsYouType";
        public const string SEARCHBOX_CLEAR = "searchboxClear";
        public const string SEARCHBOX_SUBMIT = "searchboxSubmit";
        public const string SEARCH_FROM_LINK = "searchFromLink";
    }
}
