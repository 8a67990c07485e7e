/*
 * Translates each AnalyticsPageEvent member into the page-event name registered with Sitecore
 * analytics, using a fixed lookup table and falling back to the member's own name. Many members
 * get a Sitecore name unlike their own, so the result can't be guessed from the enum. For example,
 * DocumentOpen becomes SitecorePageEvents.DocumentClick and FacetSelect becomes
 * SitecorePageEvents.FacetSelection.
 */
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.Analytics.Events
{
    public static class AnalyticsPageEventExtensions
    {
        /// <summary>
        /// Returns the Sitecore name from s_SitecorePageEventsNames when the member is listed,
        /// otherwise the enum's ToString text; for example UnknownEvent, which has no entry, comes
        /// back as "UnknownEvent".
        /// </summary>
        public static string GetSitecorePageEventName(this AnalyticsPageEvent p_AnalyticsPageEvent)
        {
            Precondition.NotNull(p_AnalyticsPageEvent, () => p_AnalyticsPageEvent);

            string sitecorePageEventName;

            // TryGetValue keeps an unlisted member from throwing KeyNotFoundException, so every
            // member yields a name.
            if (!s_SitecorePageEventsNames.TryGetValue(p_AnalyticsPageEvent, out sitecorePageEventName))
            {
                sitecorePageEventName = p_AnalyticsPageEvent.ToString();
            }

            return sitecorePageEventName;
        }

        /// <summary>
        /// Maps each member to a SitecorePageEvents constant. Keys must stay unique: the collection
        /// initializer calls Add, which throws on a repeated key, and a failing static field
        /// initializer makes every later use of this class throw TypeInitializationException. Some
        /// members already stand for several incoming strings, so every pager click and every
        /// omnibox facet action arrive at one Sitecore name.
        /// </summary>
        private static readonly IDictionary<AnalyticsPageEvent, string> s_SitecorePageEventsNames = new Dictionary<AnalyticsPageEvent, string>
        {
            {AnalyticsPageEvent.BreadcrumbAdvancedSearch, SitecorePageEvents.BreadcrumbAdvancedSearch},
			{AnalyticsPageEvent.BreadcrumbFacet, SitecorePageEvents.BreadcrumbClick},
            {AnalyticsPageEvent.BreadcrumbResetAll, SitecorePageEvents.BreadcrumbReset},
            {AnalyticsPageEvent.CategoryFacetBreadcrumb, SitecorePageEvents.CategoryFacetBreadcrumb},
            {AnalyticsPageEvent.CategoryFacetClear, SitecorePageEvents.CategoryFacetClear},
            {AnalyticsPageEvent.CategoryFacetReload, SitecorePageEvents.CategoryFacetReload},
            {AnalyticsPageEvent.CategoryFacetSelect, SitecorePageEvents.CategoryFacetSelect},
            {AnalyticsPageEvent.ContextRemove, SitecorePageEvents.ContextRemove},
            {AnalyticsPageEvent.DidYouMean, SitecorePageEvents.DidYouMean},
            {AnalyticsPageEvent.DocumentField, SitecorePageEvents.FacetSelectionFromResults},
            {AnalyticsPageEvent.DocumentOpen, SitecorePageEvents.DocumentClick},
            {AnalyticsPageEvent.DocumentQuickview, SitecorePageEvents.QuickviewClick},
			{AnalyticsPageEvent.DocumentTag, SitecorePageEvents.DocumentTag},
            {AnalyticsPageEvent.ErrorBack, SitecorePageEvents.ErrorBack},
            {AnalyticsPageEvent.ErrorClearQuery, SitecorePageEvents.ErrorClearQuery},
            {AnalyticsPageEvent.ErrorRetry, SitecorePageEvents.ErrorRetry},
            {AnalyticsPageEvent.FacetClearAll, SitecorePageEvents.FacetClearAll},
            {AnalyticsPageEvent.FacetDeselect, SitecorePageEvents.FacetDeselection},
            {AnalyticsPageEvent.FacetExclude, SitecorePageEvents.FacetExclusion},
            {AnalyticsPageEvent.FacetRangeGraph, SitecorePageEvents.FacetSliderGraphClick},
            {AnalyticsPageEvent.FacetRangeSlider, SitecorePageEvents.FacetSliderClick},
            {AnalyticsPageEvent.FacetSearch, SitecorePageEvents.FacetSearch},
            {AnalyticsPageEvent.FacetSelect, SitecorePageEvents.FacetSelection},
            {AnalyticsPageEvent.FacetSort, SitecorePageEvents.FacetSort},
            {AnalyticsPageEvent.FacetToggle, SitecorePageEvents.FacetToggle},
            {AnalyticsPageEvent.FacetUnexclude, SitecorePageEvents.FacetUnexclusion},
            {AnalyticsPageEvent.InterfaceChange, SitecorePageEvents.InterfaceChange},
            {AnalyticsPageEvent.NoResultsBack, SitecorePageEvents.NoResultsBack},
			{AnalyticsPageEvent.OmniboxAnalytics, SitecorePageEvents.OmniboxAnalytics},
			{AnalyticsPageEvent.OmniboxFacet, SitecorePageEvents.FacetSelectionFromOmnibox},
            {AnalyticsPageEvent.OmniboxField, SitecorePageEvents.TopFieldSuggestionClick},
            {AnalyticsPageEvent.OmniboxFromLink, SitecorePageEvents.OmniboxFromLink},
            {AnalyticsPageEvent.Pager, SitecorePageEvents.Pager},
			{AnalyticsPageEvent.QueryError, SitecorePageEvents.QueryError},
			{AnalyticsPageEvent.SearchFromLink, SitecorePageEvents.SearchQueryLink},
            {AnalyticsPageEvent.Recommendation,SitecorePageEvents.RecommendationQuery},
            {AnalyticsPageEvent.RecommendationOpen, SitecorePageEvents.RecommendationClick},
            {AnalyticsPageEvent.ResultSort, SitecorePageEvents.ResultSort},
            {AnalyticsPageEvent.SearchboxAsYouType, SitecorePageEvents.SearchAsYouType},
            {AnalyticsPageEvent.SearchboxClear, SitecorePageEvents.SearchboxClear},
			{AnalyticsPageEvent.SearchboxSubmit, SitecorePageEvents.SearchQuerySubmit}
        };
    }
}
