/*
 * Getter-only view of query behaviour: result and facet counts, excerpt and summary lengths,
 * boosting and duplicate-filtering switches, the query pipeline name and a maximum age.
 */
using System;

namespace Aldevel.Framework.Configuration
{
    /// <summary>
    /// Read-only query settings. Their defaults live in AldevelIndexConfigurationDefaultValues.
    /// </summary>
    public interface IQueryConfiguration
    {
        bool AllowQueriesFromQuickView { get; }
        int DefaultNumberOfResults { get; }
        int DefaultNumberOfFacetValues { get; }
        int DefaultInjectionDepth { get; }
        bool EnableDuplicateFiltering { get; }
        bool EnableSitecoreBoosting { get; }
        int ExcerptLength { get; }
        bool ExpandQueries { get; }
        /// <summary>
        /// MaximumAge is a TimeSpan, and IsMaximumAgeSet is a separate flag beside it.
        /// </summary>
        TimeSpan MaximumAge { get; }
        bool NormalizeSitecoreBoosting { get; }
        bool IsMaximumAgeSet { get; }
        string QueryPipelineName { get; }
        bool RetrieveFirstSentences { get; }
        int SummaryLength { get; }
    }
}
