/*
 * Analytics event for a search, carrying the query, paging counts, facets and the result list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.Analytics.Events
{
    public class SearchEvent : AnalyticsEvent
    {
        public string QueryText { get; set; }
        public bool DidYouMean { get; set; }

        private IEnumerable<AnalyticsResult> m_Results;

        /// <summary>
        /// Results never returns null: an unset or null value reads as an empty sequence. Facets
        /// has no such guard and can be null.
        /// </summary>
        public IEnumerable<AnalyticsResult> Results
        {
            get { return m_Results ?? Enumerable.Empty<AnalyticsResult>(); }
            set { m_Results = value; }
        }

        public int NumberOfResults { get; set; }
        public int ResultsPerPage { get; set; }
        public int PageNumber { get; set; }
        public IEnumerable <AnalyticsFacet> Facets { get; set; }
        public string Type { get; set; }
        public string ActionCause { get; set; }
		public string AdvancedQuery { get; set; }

	}
}
