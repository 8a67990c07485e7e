/*
 * Makes the statistics of a search index readable through ISearchIndexSummary. Each interface
 * member is implemented explicitly and passes straight through to the same-named member of
 * AbstractSearchIndexSummary. The values therefore come from the base class, which is built from
 * the index given to the constructor. Only LastUpdated and LastUpdatedTimestamp can be set through
 * the interface.
 */
using System;
using System.Collections.Generic;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
    public class SearchIndexSummary : AbstractSearchIndexSummary, ISearchIndexSummary
    {
        /// <summary>
        /// The index goes only to the base constructor; this class keeps no fields of its own.
        /// </summary>
        public SearchIndexSummary(IProviderIndexBase p_Index) : base(p_Index)
        {
        }

        /// <summary>
        /// Explicit implementations are reachable only through an ISearchIndexSummary reference,
        /// and "base." reads the inherited member rather than recursing into this one.
        /// </summary>
        long ISearchIndexSummary.NumberOfDocuments
        {
            get { return base.NumberOfDocuments; }
        }

        bool ISearchIndexSummary.IsOptimized
        {
            get { return base.IsOptimized; }
        }

        bool ISearchIndexSummary.HasDeletions
        {
            get { return base.HasDeletions; }
        }

        bool ISearchIndexSummary.IsHealthy
        {
            get { return base.IsHealthy; }
        }

        /// <summary>
        /// Both accessors use the same base property, so the getter reads the value that the setter
        /// writes.
        /// </summary>
        DateTime ISearchIndexSummary.LastUpdated
        {
            get { return base.LastUpdated; }
            set { base.LastUpdated = value; }
        }

        int ISearchIndexSummary.NumberOfFields
        {
            get { return base.NumberOfFields; }
        }

        long ISearchIndexSummary.NumberOfTerms
        {
            get { return base.NumberOfTerms; }
        }

        bool ISearchIndexSummary.IsClean
        {
            get { return base.IsClean; }
        }

        string ISearchIndexSummary.Directory
        {
            get { return base.Directory; }
        }

        bool ISearchIndexSummary.IsMissingSegment
        {
            get { return base.IsMissingSegment; }
        }

        int ISearchIndexSummary.NumberOfBadSegments
        {
            get { return base.NumberOfBadSegments; }
        }

        bool ISearchIndexSummary.OutOfDateIndex
        {
            get { return base.OutOfDateIndex; }
        }

        IDictionary<string, string> ISearchIndexSummary.UserData
        {
            get { return base.UserData; }
        }

        long? ISearchIndexSummary.LastUpdatedTimestamp
        {
            get { return base.LastUpdatedTimestamp; }
            set { base.LastUpdatedTimestamp = value; }
        }
    }
}
