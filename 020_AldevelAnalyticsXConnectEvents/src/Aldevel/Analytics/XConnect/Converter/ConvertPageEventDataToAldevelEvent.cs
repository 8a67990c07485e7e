/*
 * Turns tracked page events into custom xConnect events when the page event's definition id
 * matches one of the event classes in this namespace. A static table maps each class's
 * EventDefinitionId to a factory that builds that event from the page event's timestamp.
 * CanProcessPageEventData reports whether the id is in the table, and CreateEvent looks the same
 * id up again and runs its factory. CreateEvent therefore must only be given data that
 * CanProcessPageEventData accepted. The table is built once, shared by every instance and only
 * read afterwards, so both overrides always see the same set of ids.
 */
using Aldevel.Analytics.XConnect.Events;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Model;
using Sitecore.Analytics.XConnect.DataAccess.Pipelines.ConvertToXConnectEventPipeline;
using Sitecore.XConnect;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Aldevel.Analytics.XConnect.Converter
{
    /// <summary>
    /// Handles only the page event ids listed in s_Events; every other id is answered with false by
    /// CanProcessPageEventData.
    /// </summary>
    public class ConvertPageEventDataToAldevelEvent : ConvertPageEventDataToEventBase
    {
        /// <summary>
        /// Keyed by page event definition id, with 32 entries, one per event class. Each factory
        /// reads only DateTime, so any other values on the page event are not carried into the
        /// xConnect event. The collection initializer calls Add for each entry, so two classes
        /// sharing an id would throw during type initialization and make the whole converter
        /// unusable. A new event class needs an entry here and a matching DefineEventType call in
        /// AldevelEventModel, with the same class on both sides.
        /// </summary>
        private static readonly Dictionary<Guid, Func<PageEventData, Event>> s_Events = new Dictionary<Guid, Func<PageEventData, Event>>
        {
            {
                BreadcrumbClick.EventDefinitionId,
                (PageEventData pageEventData) => new BreadcrumbClick(pageEventData.DateTime)
            },
            {
                BreadcrumbReset.EventDefinitionId,
                (PageEventData pageEventData) => new BreadcrumbReset(pageEventData.DateTime)
            },
            {
                DidYouMean.EventDefinitionId,
                (PageEventData pageEventData) => new DidYouMean(pageEventData.DateTime)
            },
            {
                DocumentClick.EventDefinitionId,
                (PageEventData pageEventData) => new DocumentClick(pageEventData.DateTime)
            },
            {
                ErrorBack.EventDefinitionId,
                (PageEventData pageEventData) => new ErrorBack(pageEventData.DateTime)
            },
            {
                ErrorClearQuery.EventDefinitionId,
                (PageEventData pageEventData) => new ErrorClearQuery(pageEventData.DateTime)
            },
            {
                ErrorRetry.EventDefinitionId,
                (PageEventData pageEventData) => new ErrorRetry(pageEventData.DateTime)
            },
            {
                FacetClearAll.EventDefinitionId,
                (PageEventData pageEventData) => new FacetClearAll(pageEventData.DateTime)
            },
            {
                FacetDeselection.EventDefinitionId,
                (PageEventData pageEventData) => new FacetDeselection(pageEventData.DateTime)
            },
            {
                FacetExclusion.EventDefinitionId,
                (PageEventData pageEventData) => new FacetExclusion(pageEventData.DateTime)
            },
            {
                FacetSearch.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSearch(pageEventData.DateTime)
            },
            {
                FacetSelection.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSelection(pageEventData.DateTime)
            },
            {
                FacetSelectionFromOmnibox.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSelectionFromOmnibox(pageEventData.DateTime)
            },
            {
                FacetSelectionFromResults.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSelectionFromResults(pageEventData.DateTime)
            },
            {
                FacetSliderClick.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSliderClick(pageEventData.DateTime)
            },
            {
                FacetSliderGraphClick.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSliderGraphClick(pageEventData.DateTime)
            },
            {
                FacetSort.EventDefinitionId,
                (PageEventData pageEventData) => new FacetSort(pageEventData.DateTime)
            },
            {
                FacetToggle.EventDefinitionId,
                (PageEventData pageEventData) => new FacetToggle(pageEventData.DateTime)
            },
            {
                FacetUnexclusion.EventDefinitionId,
                (PageEventData pageEventData) => new FacetUnexclusion(pageEventData.DateTime)
            },
            {
                InterfaceChange.EventDefinitionId,
                (PageEventData pageEventData) => new InterfaceChange(pageEventData.DateTime)
            },
            {
                NoResultsBack.EventDefinitionId,
                (PageEventData pageEventData) => new NoResultsBack(pageEventData.DateTime)
            },
            {
                Pager.EventDefinitionId,
                (PageEventData pageEventData) => new Pager(pageEventData.DateTime)
            },
            {
                QueryError.EventDefinitionId,
                (PageEventData pageEventData) => new QueryError(pageEventData.DateTime)
            },
            {
                RecommendationClick.EventDefinitionId,
                (PageEventData pageEventData) => new RecommendationClick(pageEventData.DateTime)
            },
            {
                RecommendationQuery.EventDefinitionId,
                (PageEventData pageEventData) => new RecommendationQuery(pageEventData.DateTime)
            },
            {
                SearchQueryLink.EventDefinitionId,
                (PageEventData pageEventData) => new SearchQueryLink(pageEventData.DateTime)
            },
            {
                QuickviewClick.EventDefinitionId,
                (PageEventData pageEventData) => new QuickviewClick(pageEventData.DateTime)
            },
            {
                ResultSort.EventDefinitionId,
                (PageEventData pageEventData) => new ResultSort(pageEventData.DateTime)
            },
            {
                SearchAsYouType.EventDefinitionId,
                (PageEventData pageEventData) => new SearchAsYouType(pageEventData.DateTime)
            },
            {
                SearchboxClear.EventDefinitionId,
                (PageEventData pageEventData) => new SearchboxClear(pageEventData.DateTime)
            },
            {
                SearchQuerySubmit.EventDefinitionId,
                (PageEventData pageEventData) => new SearchQuerySubmit(pageEventData.DateTime)
            },
            {
                TopFieldSuggestionClick.EventDefinitionId,
                (PageEventData pageEventData) => new TopFieldSuggestionClick(pageEventData.DateTime)
            }
        };

        /// <summary>
        /// Returns true only when the page event's definition id is a key in s_Events, and false
        /// for any other id.
        /// </summary>
        protected override bool CanProcessPageEventData(PageEventData p_PageEventData)
        {
            // Guards the argument before the next line reads its PageEventDefinitionId.
            Precondition.NotNull(p_PageEventData, () => () => p_PageEventData);
            return s_Events.ContainsKey(p_PageEventData.PageEventDefinitionId);
        }

        /// <summary>
        /// Builds the xConnect event for page event data whose id CanProcessPageEventData has
        /// already accepted.
        /// </summary>
        protected override Event CreateEvent(PageEventData p_PageEventData)
        {
            // There is no null check or ContainsKey here. An unknown id makes the dictionary
            // indexer throw KeyNotFoundException, and a null argument throws
            // NullReferenceException. Example: a page event whose PageEventDefinitionId equals
            // Pager.EventDefinitionId finds the Pager factory and yields new
            // Pager(pageEventData.DateTime), so the new event keeps the page event's timestamp.
            return s_Events[p_PageEventData.PageEventDefinitionId](p_PageEventData);
        }
    }
}
