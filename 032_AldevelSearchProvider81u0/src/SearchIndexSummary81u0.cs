using System;
using Aldevel.SearchProvider;
using System.Collections.Generic;

namespace Aldevel.SearchProvider81u0
{
  /// <summary>
  /// Exposes the shared summary through Sitecore.ContentSearch.ISearchIndexSummary by explicit
  /// interface implementation, so each member is reachable only through an interface reference, and
  /// each one returns exactly what the base class holds. No value is computed, cached or checked
  /// here, so health, counts and timestamps behave exactly as AbstractSearchIndexSummary defines
  /// them. The writable LastUpdated and LastUpdatedTimestamp setters also go straight to the base,
  /// so a write through the interface changes the shared state.
  /// </summary>
  public class SearchIndexSummary81u0 : AbstractSearchIndexSummary, Sitecore.ContentSearch.ISearchIndexSummary
  {
    /// <summary>
    /// The index is handed unchanged to the base constructor, which owns it; this class adds no
    /// checks on it.
    /// </summary>
    public SearchIndexSummary81u0(IProviderIndexBase p_Index) : base(p_Index) { }
    #region ISearchIndexSummary

    /// <summary>
    /// Number of documents in the index
    /// </summary>
    long Sitecore.ContentSearch.ISearchIndexSummary.NumberOfDocuments => base.NumberOfDocuments;

    /// <summary>
    /// True if the index is optimized.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.IsOptimized => base.IsOptimized;

    /// <summary>
    /// True if the index has deleted documents.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.HasDeletions => base.HasDeletions;

    /// <summary>
    /// Returns true if the index can be read as well as being enumerable.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.IsHealthy => base.IsHealthy;

    /// <summary>
    /// Last updated timestamp for the index
    /// </summary>
    DateTime Sitecore.ContentSearch.ISearchIndexSummary.LastUpdated { get => base.LastUpdated; set => base.LastUpdated = value; }

    /// <summary>
    /// Number of fields in the index
    /// </summary>
    int Sitecore.ContentSearch.ISearchIndexSummary.NumberOfFields => base.NumberOfFields;

    /// <summary>
    /// Number of terms in the entire index
    /// </summary>
    long Sitecore.ContentSearch.ISearchIndexSummary.NumberOfTerms => base.NumberOfTerms;

    /// <summary>
    /// Returns true if index and index directory appear clean, index can be read as well as being enumerable.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.IsClean => base.IsClean;

    /// <summary>
    /// location of the index on directory  
    /// </summary>
    string Sitecore.ContentSearch.ISearchIndexSummary.Directory => base.Directory;

    /// <summary>
    /// Determines whether the index is missing a segment.
    /// An index missing a segment means a component of an index is missing and search queries may not return search results.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.IsMissingSegment => base.IsMissingSegment;

    /// <summary>
    /// Number of bad segments in the index.
    /// </summary>
    int Sitecore.ContentSearch.ISearchIndexSummary.NumberOfBadSegments => base.NumberOfBadSegments;

    /// <summary>
    /// Out of date index, the index is rebuilding on another server and the local index is not ready.
    /// </summary>
    bool Sitecore.ContentSearch.ISearchIndexSummary.OutOfDateIndex => base.OutOfDateIndex;

    /// <summary>
    /// Gets the user data.
    /// </summary>
    /// <value>
    /// The user data.
    /// </value>
    IDictionary<string, string> Sitecore.ContentSearch.ISearchIndexSummary.UserData => base.UserData;

    /// <summary>
    /// Last timestamp that the index was updated
    /// </summary>
    long? Sitecore.ContentSearch.ISearchIndexSummary.LastUpdatedTimestamp { get => base.LastUpdatedTimestamp; set => base.LastUpdatedTimestamp = value; }
    #endregion

  }
}
