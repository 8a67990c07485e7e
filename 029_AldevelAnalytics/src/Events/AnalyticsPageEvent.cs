namespace Aldevel.Analytics.Events
{
    /// <summary>
    /// Member names matter because they are the fallback page event name when no Sitecore name is
    /// mapped. Values follow declaration order, so inserting a member renumbers every member after
    /// it. UnknownEvent is what the mapper returns for unrecognized names.
    /// </summary>
    public enum AnalyticsPageEvent
    {
        BreadcrumbAdvancedSearch,
        BreadcrumbFacet,
        BreadcrumbResetAll,
        CategoryFacetBreadcrumb,
        CategoryFacetClear,
        CategoryFacetReload,
        CategoryFacetSelect,
        ContextRemove,
        DidYouMean,
        DocumentField,
        DocumentOpen,
        DocumentQuickview,
        DocumentTag,
        ErrorBack,
        ErrorClearQuery,
        ErrorRetry,
        FacetClearAll,
        FacetDeselect,
        FacetExclude,
        FacetRangeGraph,
        FacetRangeSlider,
        FacetSearch,
        FacetSelect,
        FacetSort,
        FacetToggle,
        FacetUnexclude,
        InterfaceChange,
        NoResultsBack,
        OmniboxAnalytics,
        OmniboxFacet,
        OmniboxField,
        OmniboxFromLink,
        Pager,
        QueryError,
        Recommendation, 
        RecommendationOpen,
        ResultSort,
        SearchboxAsYouType,
        SearchboxClear,
        SearchboxSubmit,
        SearchFromLink,
        UnknownEvent
    }
}
