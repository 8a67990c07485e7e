// Stand-in for the host's Sitecore.ContentSearch.ISearchIndexSummary: what the host shows about an index (documents, last update, state).
using System;
using System.Collections.Generic;

namespace Sitecore.ContentSearch
{
    public interface ISearchIndexSummary
    {
        string Directory { get; }

        bool HasDeletions { get; }

        bool IsClean { get; }

        bool IsHealthy { get; }

        bool IsMissingSegment { get; }

        bool IsOptimized { get; }

        DateTime LastUpdated { get; set; }

        long? LastUpdatedTimestamp { get; set; }

        int NumberOfBadSegments { get; }

        long NumberOfDocuments { get; }

        int NumberOfFields { get; }

        long NumberOfTerms { get; }

        bool OutOfDateIndex { get; }

        IDictionary<string, string> UserData { get; }
    }
}
