/*
 * Holds the string constants the UI code uses as item field names, rendering parameter keys and
 * analytics keys, grouped by prefix into search, facet, slider, omnibox, recommendation, sort,
 * tab, user context and distance settings. Being const, every value is copied into referencing
 * code, so a change reaches callers only once they are rebuilt. Several constants share one value,
 * and some values do not spell the words of their constant name, so a search by value finds uses
 * that a search by name misses. Whether two keys that differ only in case collide depends on the
 * comparer the caller uses.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class AldevelFieldNames
  {
    /// <summary>
    /// This value names a field in PascalCase, while the four KEY constants after it hold camelCase
    /// keys; the two kinds are not interchangeable when reading or writing analytics data.
    /// </summary>
    public const string ANALYTICS_PAGE_VIEW_CONTENT_TYPE_FIELD =
      "UsageAnalyticsPageViewContentType";

    public const string ANALYTICS_PAGE_VIEW_CONTENT_TYPE_KEY =
      "contentType";

    /// <summary>
    /// The name says TYPE, but the value is "contentIdKey", next to "contentIdValue" below; go by
    /// the value when matching keys.
    /// </summary>
    public const string ANALYTICS_PAGE_VIEW_CONTENT_ID_TYPE_KEY =
      "contentIdKey";

    public const string ANALYTICS_PAGE_VIEW_CONTENT_ID_VALUE_KEY =
      "contentIdValue";

    public const string ANALYTICS_PAGE_VIEW_CONTENT_LANGUAGE_KEY =
      "contentLanguage";

    /// <summary>
    /// "ItemId" is also the value of FACET_ID, SORT_ID and TAB_ID, so these four constants name one
    /// field; changing this one alters only the references made through BASE_ID_FIELD.
    /// </summary>
    public const string BASE_ID_FIELD =
      "ItemId";

    /// <summary>
    /// The leading underscore is part of the key: "_datasource" differs from
    /// AldevelClientParametersConstants.DATA_SOURCE, "datasource", and the same prefix holds for
    /// the "_language" and "_latestversion" keys below.
    /// </summary>
    public const string ITEM_DATA_SOURCE =
      "_datasource";

    public const string ITEM_LANGUAGE =
      "_language";

    public const string ITEM_LATEST_VERSION =
      "_latestversion";

    /// <summary>
    /// "QueryPipelineName", TAB_PIPELINE's "Pipeline" and RECOMMENDATIONS_PIPELINE's
    /// "RecommendationsPipeline" are three distinct field names, so a value stored under one is not
    /// found through the others.
    /// </summary>
    public const string QUERY_PIPELINE_NAME =
      "QueryPipelineName";

    /// <summary>
    /// The value holds a space, so code that puts it into an identifier, query string or URL has to
    /// keep or encode that space for the key to match.
    /// </summary>
    public const string RENDERING_ADDITIONAL_PARAMETERS =
      "Additional Parameters";

    public const string SEARCH_PAGE_FULL_PATH =
      "pageFullPath";

    /// <summary>
    /// "sitename" here and "siteName" in SEARCH_SITE_NAME_HIVE differ only in case: an ordinal
    /// comparison keeps them apart, while a case-insensitive one, such as
    /// StringComparer.OrdinalIgnoreCase, treats them as the same key.
    /// </summary>
    public const string SEARCH_SITE_NAME =
      "sitename";

    public const string SEARCH_SITE_NAME_HIVE =
      "siteName";

    public const string SEARCH_ALDEVEL_USAGE_ANALYTICS_CUSTOM_METADATA =
      "AldevelUsageAnalyticsCustomMetadata";

    public const string SEARCH_AUTO_FOCUS =
      "AutoFocus";

    public const string SEARCH_SITECORE_ANALYTICS_REST_URI =
      "SitecoreAnalyticsRestUri";

    public const string SEARCH_REST_URI =
      "RestUri";

    public const string SEARCH_FILTER_EXPRESSION =
      "FilterExpressionRules";

    public const string SEARCH_BOOSTING_EXPRESSION =
      "BoostExpressionRules";

    public const string SEARCH_DEFAULT_SORT_TYPE =
      "DefaultSortType";

    public const string SEARCH_DEFAULT_SORT_DIRECTION =
      "DefaultSortDirection";

    public const string SEARCH_DEFAULT_SORT_FIELD =
      "DefaultSortField";

    public const string SEARCH_THROW_EXCEPTION_ON_VALIDATION_ERROR =
      "ThrowExceptionOnValidationError";

    public const string SEARCH_ENABLE_AUTOMATIC_BOOSTING =
      "EnableAutomaticBoosting";

    /// <summary>
    /// The value puts DidYouMean first, "DidYouMeanEnableAutoCorrection", unlike the Enable-first
    /// order of its neighbours, so a search for the field has to use this word order.
    /// </summary>
    public const string SEARCH_ENABLE_DID_YOU_MEAN_AUTO_CORRECTION =
      "DidYouMeanEnableAutoCorrection";

    public const string SEARCH_ENABLE_SITECORE_ANALYTICS =
      "EnableSitecoreAnalytics";

    public const string SEARCH_ENABLE_ALDEVEL_USAGE_ANALYTICS =
      "EnableAldevelUsageAnalytics";

    public const string SEARCH_ENABLE_HISTORY =
      "EnableHistory";

    public const string SEARCH_ENABLE_LOWERCASE_OPERATORS =
      "EnableLowercaseOperators";

    public const string SEARCH_ENABLE_PARTIAL_MATCH =
      "EnablePartialMatch";

    public const string SEARCH_ENABLE_QUESTION_MARKS =
      "EnableQuestionMarks";

    public const string SEARCH_ENABLE_WILDCARDS =
      "EnableWildcards";

    public const string SEARCH_INCLUDE_BUCKET_FOLDERS_IN_RESULTS =
      "IncludeBucketFoldersInResults";

    public const string SEARCH_INCLUDE_MEDIA_FOLDERS_IN_RESULTS =
      "IncludeMediaFoldersInResults";

    public const string SEARCH_RESULTS_PER_PAGE =
      "ResultsPerPage";

    public const string SEARCH_EXCERPT_LENGTH =
      "ExcerptLength";

    /// <summary>
    /// "ExternalContentCollections" and "ExternalContentSources" are also the values of
    /// TAB_EXTERNAL_CONTENT_COLLECTIONS and TAB_EXTERNAL_CONTENT_SOURCES, so the search settings
    /// and the tab settings use one field name for each.
    /// </summary>
    public const string SEARCH_EXTERNAL_CONTENT_COLLECTIONS =
      "ExternalContentCollections";

    public const string SEARCH_EXTERNAL_CONTENT_SOURCES =
      "ExternalContentSources";

    public const string SEARCH_HIDE_UNTIL_FIRST_QUERY =
      "HideUntilFirstQuery";

    public const string SEARCH_AUTO_TRIGGER_QUERY =
      "AutoTriggerQuery";

    public const string SEARCH_DISPLAY_SEARCH_BOX =
      "DisplaySearchBox";

    public const string SEARCH_DISPLAY_TABS =
      "DisplayTabs";

    public const string SEARCH_DISPLAY_LOGO =
      "DisplayLogo";

    public const string SEARCH_DISPLAY_FACETS =
      "DisplayFacets";

    public const string SEARCH_DISPLAY_RESULTS_PER_PAGE =
      "DisplayResultsPerPage";

    public const string SEARCH_DISPLAY_BREADCRUMB =
      "DisplayBreadcrumb";

    public const string SEARCH_DISPLAY_QUERY_SUMMARY =
      "DisplayQuerySummary";

    public const string SEARCH_DISPLAY_QUERY_DURATION =
      "DisplayQueryDuration";

    public const string SEARCH_DISPLAY_SORTING =
      "DisplaySorting";

    public const string SEARCH_FILTER_CULTURE =
      "FilterCulture";

    public const string SEARCH_DISPLAY_DID_YOU_MEAN =
      "DisplayDidYouMean";

    public const string SEARCH_DISPLAY_ERROR_REPORT =
      "DisplayErrorReport";

    public const string SEARCH_DISPLAY_RESULT_LIST =
      "DisplayResultList";

    public const string SEARCH_DISPLAY_RECOMMENDATIONS =
      "DisplayRecommendations";

    public const string SEARCH_PAGER_LOCATION =
      "PagerLocation";

    public const string SEARCH_PAGER_NUMBER_OF_PAGES =
      "PagerNumberOfPages";

    public const string SEARCH_PAGER_MAX_NUMBER_OF_PAGES =
      "PagerMaxNumberOfPages";

    /// <summary>
    /// The constant name speaks of a navigation button, but the field read or written is
    /// "PagerShowPreviousNext".
    /// </summary>
    public const string SEARCH_PAGER_ENABLE_NAVIGATION_BUTTON =
      "PagerShowPreviousNext";

    public const string SEARCH_PARTIAL_MATCH_KEYWORDS =
      "PartialMatchKeywords";

    public const string SEARCH_PARTIAL_MATCH_THRESHOLD =
      "PartialMatchThreshold";

    public const string SEARCH_QUERY_SUMMARY_ENABLE_SEARCH_TIPS =
      "QuerySummaryEnableSearchTips";

    public const string SEARCH_QUERY_SUMMARY_ONLY_DISPLAY_SEARCH_TIPS =
      "QuerySummaryOnlyDisplaySearchTips";
    
    public const string SEARCH_ENABLE_INFINITE_SCROLL =
      "EnableInfiniteScroll";

    /// <summary>
    /// "InfiniteScrollPageSize" is a separate field from SEARCH_RESULTS_PER_PAGE's
    /// "ResultsPerPage", so the two sizes are stored independently and setting one leaves the other
    /// unchanged.
    /// </summary>
    public const string SEARCH_INFINITE_SCROLL_PAGE_SIZE =
      "InfiniteScrollPageSize";

    public const string SEARCH_ENABLE_CLIENT_SIDE_LOGGING =
      "EnableClientSideLogging";

    public const string SEARCH_BOX_PLACEHOLDER_TEXT =
      "SearchBoxPlaceholderText";

    public const string SEARCH_BOX_BEHAVIOR =
      "SearchBoxBehavior";

    /// <summary>
    /// "SearchBoxUniqueId", like OMNIBOX_RESULT_LIST_ID's "OmniboxResultListUniqueId", is a field
    /// of its own and not the shared "ItemId" that the other ID constants hold.
    /// </summary>
    public const string SEARCH_BOX_ID =
      "SearchBoxUniqueId";

    public const string KEEP_OMNIBOX_SUGGESTIONS_PROVIDERS_DEFAULT_ORDERING =
      "KeepOmniboxSuggestionsProvidersDefaultOrdering";

    /// <summary>
    /// "SearchPageItemId" is a different field from BASE_ID_FIELD's "ItemId" even though both end
    /// in ItemId; ordinal and case-insensitive comparisons both keep them apart.
    /// </summary>
    public const string SEARCH_BOX_SEARCH_PAGE_ITEM_ID =
      "SearchPageItemId";

    /// <summary>
    /// Every FACET_ value in this class starts with "Facet" except FACET_ID and the two
    /// FACET_DISTANCE_ latitude and longitude fields, so only those three can share a value with
    /// fields outside the facet group.
    /// </summary>
    public const string FACET_TITLE =
      "FacetTitle";

    public const string FACET_FIELD =
      "FacetField";

    public const string FACET_DATE_FORMAT =
      "FacetDateFormat";

    /// <summary>
    /// "FacetNumberOfValues", "FacetNumberOfValuesInFacetSearch" and
    /// "FacetNumberOfValuesInBreadcrumb" are separate fields, and the first is a prefix of the
    /// other two, so a prefix-based match on it would hit all three.
    /// </summary>
    public const string FACET_NUMBER_OF_VALUES =
      "FacetNumberOfValues";

    public const string FACET_SORT =
      "FacetSort";

    public const string FACET_SHOW_ICON =
      "FacetShowIcon";

    public const string FACET_ICON =
      "FacetIcon";

    public const string FACET_USE_AND =
      "FacetUseAnd";

    public const string FACET_VALUE_CAPTION =
      "FacetValueCaption";

    /// <summary>
    /// The value drops the word Enable: the field is "FacetTogglingOperator", not
    /// FacetEnableTogglingOperator.
    /// </summary>
    public const string FACET_ENABLE_TOGGLING_OPERATOR =
      "FacetTogglingOperator";

    public const string FACET_ENABLE_FACET_SEARCH =
      "FacetEnableFacetSearch";

    public const string FACET_IS_MULTI_VALUE_FIELD =
      "FacetIsMultiValueField";

    public const string FACET_MORE_PAGE_SIZE =
      "FacetMorePageSize";

    public const string FACET_AVAILABLE_SORTS =
      "FacetAvailableSorts";

    public const string FACET_ALLOWED_VALUES =
      "FacetAllowedValues";

    public const string FACET_INJECTION_DEPTH =
      "FacetInjectionDepth";

    public const string FACET_ENABLE_COLLAPSE =
      "FacetEnableCollapse";

    public const string FACET_ENABLE_MORE_LESS =
      "FacetEnableMoreLess";

    public const string FACET_LOOKUP_FIELD =
      "FacetLookupField";

    public const string FACET_NUMBER_OF_VALUES_IN_FACET_SEARCH =
      "FacetNumberOfValuesInFacetSearch";

    public const string FACET_INCLUDE_IN_BREADCRUMB =
      "FacetIncludeInBreadcrumb";

    public const string FACET_INCLUDE_IN_OMNIBOX =
      "FacetIncludeInOmniBox";

    public const string FACET_NUMBER_OF_VALUES_IN_BREADCRUMB =
      "FacetNumberOfValuesInBreadcrumb";

    public const string FACET_ID =
      "ItemId";

    public const string FACET_COMPUTED_FIELD =
      "FacetComputedField";

    public const string FACET_COMPUTED_FIELD_OPERATION =
      "FacetComputedFieldOperation";

    public const string FACET_COMPUTED_FIELD_FORMAT =
      "FacetComputedFieldFormat";

    public const string FACET_COMPUTED_FIELD_CAPTION =
      "FacetComputedFieldCaption";

    public const string FACET_ENABLE_SETTINGS =
      "FacetEnableSettings";

    public const string FACET_ENABLE_SETTINGS_FACET_STATE =
      "FacetEnableSettingsFacetState";

    public const string FACET_PRESERVE_POSITION =
      "FacetPreservePosition";

    public const string FACET_SEARCH_DELAY =
      "FacetSearchDelay";

    public const string FACET_SEARCH_IGNORE_ACCENTS =
      "FacetSearchIgnoreAccents";

    /// <summary>
    /// Numeric bounds, "FacetSliderStart" and "FacetSliderEnd", and date bounds,
    /// "FacetSliderDateStart" and "FacetSliderDateEnd", are separate fields, and
    /// "FacetSliderDateFormat" is distinct from FACET_DATE_FORMAT's "FacetDateFormat".
    /// </summary>
    public const string FACET_SLIDER_START =
      "FacetSliderStart";

    public const string FACET_SLIDER_END =
      "FacetSliderEnd";

    public const string FACET_SLIDER_DATE_START =
      "FacetSliderDateStart";

    public const string FACET_SLIDER_DATE_END =
      "FacetSliderDateEnd";

    public const string FACET_SLIDER_AUTO_GENERATE_RANGE =
      "FacetSliderAutoGenerateRange";

    public const string FACET_SLIDER_DATE_FORMAT =
      "FacetSliderDateFormat";

    public const string FACET_SLIDER_EXCLUDE_OUTER_BOUNDS =
      "FacetSliderExcludeOuterBounds";

    public const string FACET_SLIDER_NUMBER_OF_STEPS =
      "FacetSliderNumberOfSteps";

    public const string FACET_SLIDER_RANGE =
     "FacetSliderRange";

    /// <summary>
    /// The constant name says IS_PERCENT, but the field is "FacetSliderDisplayAsPercent".
    /// </summary>
    public const string FACET_SLIDER_IS_PERCENT =
     "FacetSliderDisplayAsPercent";

    public const string FACET_SLIDER_UNIT_SIGN =
      "FacetSliderUnitSign";

    public const string FACET_SLIDER_SEPARATOR =
      "FacetSliderSeparator";

    public const string FACET_SLIDER_DISPLAY_GRAPH =
      "FacetSliderDisplayGraph";

    public const string FACET_SLIDER_GRAPH_STEPS =
      "FacetSliderGraphSteps";

    public const string FACET_SLIDER_ANIMATION_DURATION =
      "FacetSliderAnimationDuration";

    public const string FACET_SLIDER_VALUE_CAPTION =
      "FacetSliderValueCaption";

    public const string OMNIBOX_RESULT_LIST_HEADER_TITLE =
      "OmniboxResultListHeaderTitle";

    public const string OMNIBOX_RESULT_LIST_NUMBER_OF_RESULTS =
      "OmniboxResultListNumberOfResults";

    public const string OMNIBOX_RESULT_LIST_ID =
      "OmniboxResultListUniqueId";

    public const string OMNIBOX_ENABLE_FIELD_ADDON_FIELD_NAME =
      "OmniboxEnableFieldAddon";

    public const string OMNIBOX_ENABLE_SIMPLE_FIELD_ADDON_FIELD_NAME =
      "OmniboxEnableSimpleFieldAddon";

    public const string OMNIBOX_ENABLE_QUERY_EXTENSION_ADDON_FIELD_NAME =
      "OmniboxEnableQueryExtensionAddon";

    /// <summary>
    /// Apart from "RecommendationsPipeline" and "RecommendationsRestUri", recommendation values
    /// carry no group prefix, so RECOMMENDATIONS_TITLE's "Title" is the same string as SORT_TITLE
    /// and a lookup by value cannot tell the two apart.
    /// </summary>
    public const string RECOMMENDATIONS_BIND_TO_SEARCH_INTERFACE =
      "BindToSearchInterface";

    public const string RECOMMENDATIONS_PIPELINE =
      "RecommendationsPipeline";

    public const string RECOMMENDATIONS_HIDE_IF_NO_RESULTS =
      "HideIfNoResults";

    public const string RECOMMENDATIONS_NUMBER_OF_RECOMMENDATIONS =
      "NumberOfRecommendations";

    public const string RECOMMENDATIONS_REST_URI =
      "RecommendationsRestUri";

    public const string RECOMMENDATIONS_TITLE =
      "Title";

    public const string RECOMMENDATIONS_USE_CURRENT_FILTERS =
      "UseCurrentFilters";

    public const string RECOMMENDATIONS_USE_CURRENT_QUERY =
      "UseCurrentQuery";

    public const string SORT_ID =
      "ItemId";

    public const string SORT_TITLE =
      "Title";

    public const string SORT_FIELD =
      "SortField";

    public const string SORT_TOGGLE_DIRECTION =
      "ToggleDirection";

    /// <summary>
    /// "SortType" and "SortDirection" are distinct from the search group's "DefaultSortType" and
    /// "DefaultSortDirection"; a value stored through one pair is not seen through the other.
    /// </summary>
    public const string SORT_TYPE =
      "SortType";

    public const string SORT_DIRECTION =
      "SortDirection";

    public const string TAB_ID =
      "ItemId";

    public const string TAB_CAPTION =
      "TabCaption";

    public const string TAB_ICON_IMAGE =
      "TabIcon";

    public const string TAB_PIPELINE =
      "Pipeline";

    public const string TAB_EXCLUDE_COMPONENTS =
      "ExcludeComponents";

    public const string TAB_EXTERNAL_CONTENT_COLLECTIONS =
      "ExternalContentCollections";

    public const string TAB_EXTERNAL_CONTENT_SOURCES =
      "ExternalContentSources";

    public const string USER_CONTEXT_ENABLE_CONTEXT_PIPELINE =
      "EnableContextPipeline";

    public const string USER_CONTEXT_USE_COUNTRY =
      "UseCountry";

    public const string USER_CONTEXT_CUSTOM_CONTEXT =
      "CustomContext";

    public const string USER_CONTEXT_USE_DEVICE =
      "UseDevice";

    public const string USER_CONTEXT_USE_IS_ANONYMOUS =
      "UseIsAnonymous";

    public const string USER_CONTEXT_USE_PROFILE_CARDS =
      "UseProfileCards";

    public const string DISTANCE_FIELD_NAME =
      "DistanceFieldName";

    /// <summary>
    /// "value" here and DISTANCE_UNITS_DISPLAY_VALUE's "Value" differ only in case, so a
    /// case-insensitive comparer merges them while an ordinal one keeps them apart.
    /// </summary>
    public const string DISTANCE_FIELD_VALUE_FIELD =
      "value";

    public const string FACET_DISTANCE_LATITUDE_FIELD =
      "LatitudeField";

    public const string FACET_DISTANCE_LONGITUDE_FIELD =
      "LongitudeField";

    public const string GEOLOCATION_PROVIDER = 
      "GeolocationProvider";

    /// <summary>
    /// The constant holds only the field name "GoogleAPIKey"; no key value appears in this code.
    /// </summary>
    public const string GOOGLE_API_KEY =
      "GoogleAPIKey";

    public const string DISTANCE_UNITS_DROP_LINK =
      "Units";

    public const string DISTANCE_UNITS_DISPLAY_VALUE =
      "Value";

    /// <summary>
    /// Like RENDERING_ADDITIONAL_PARAMETERS, this value contains a space, "Conversion Factor", and
    /// only matches with the space included.
    /// </summary>
    public const string DISTANCE_UNITS_CONVERSION_FACTOR =
      "Conversion Factor";

    /// <summary>
    /// This value is camelCase, unlike the PascalCase field names around it, so an ordinal
    /// comparison matches "sitecoreGeolocation" only in that exact casing.
    /// </summary>
    public const string SITECORE_GEOLOCATION_PROVIDER_CHOICE_NAME =
      "sitecoreGeolocation";
  }
}
