/*
 * Wraps an analytics event to read facet id and value from its custom metadata, and turns the page
 * event kind into a selection state through a static lookup table. The constructor rejects null
 * arguments and falls back to Unknown for page events outside the table. Metadata reads return an
 * empty string when the metadata collection is null or lacks the key.
 */
using System.Collections.Generic;

using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics.Events
{
    public class FacetEvent
    {
        protected readonly AnalyticsEvent m_AnalyticsEvent;

        public const string FACET_ID_KEY = "facetId";
        public const string FACET_VALUE_KEY = "facetValue";

        public string FacetId
        {
            get
            {
                return TryGetCustomMetadata(FACET_ID_KEY);
            }
        }

        public string FacetValue
        {
            get
            {
                return TryGetCustomMetadata(FACET_VALUE_KEY);
            }
        }

        public SelectionState SelectionState { get; private set; }

        public FacetEvent(AnalyticsEvent p_AnalyticsEvent, AnalyticsPageEvent p_PageEvent)
        {
            Precondition.NotNull(p_AnalyticsEvent, () => p_AnalyticsEvent);
            Precondition.NotNull(p_PageEvent, () => p_PageEvent);

            m_AnalyticsEvent = p_AnalyticsEvent;

            SelectionState selectionState;

            // BreadcrumbFacet, for example, maps to UnSelect; a page event absent from the table
            // yields SelectionState.Unknown.
            this.SelectionState = s_FacetSelectionStates.TryGetValue(p_PageEvent, out selectionState)
                                      ? selectionState
                                      : SelectionState.Unknown;
        }

        protected string TryGetCustomMetadata(string p_MetadataKey)
        {
            Precondition.NotEmpty(p_MetadataKey, () => p_MetadataKey);

            string metadataValue;

            // A null collection and a missing key both give an empty string, so callers cannot
            // tell either case from an empty stored value.
            if (m_AnalyticsEvent.CustomMetadatas == null || !m_AnalyticsEvent.CustomMetadatas.TryGetValue(p_MetadataKey, out metadataValue))
            {
                metadataValue = string.Empty;
            }

            return metadataValue;
        }

        /// <summary>
        /// Several page events share one state: FacetSelect and OmniboxFacet both count as Select.
        /// </summary>
        private static readonly IDictionary<AnalyticsPageEvent, SelectionState> s_FacetSelectionStates = new Dictionary
            <AnalyticsPageEvent, SelectionState>
		{
			{ AnalyticsPageEvent.FacetSelect, SelectionState.Select },
			{ AnalyticsPageEvent.OmniboxFacet, SelectionState.Select },
			{ AnalyticsPageEvent.FacetDeselect, SelectionState.UnSelect },
			{ AnalyticsPageEvent.BreadcrumbFacet, SelectionState.UnSelect },
			{ AnalyticsPageEvent.FacetExclude, SelectionState.Exclude },
			{ AnalyticsPageEvent.FacetUnexclude, SelectionState.UnExclude }
		};
    }
}
