using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Manages the sortby portion of the request
  /// </summary>
  [Serializable]
  public abstract class AbstractSortBy
  {
    /// <summary>
    /// Gets the type of the sort by filter.
    /// </summary>
    /// <value>
    /// The type of the sort.
    /// </value>
    public SortByTypes SortType { get; protected set; }
  }
}
