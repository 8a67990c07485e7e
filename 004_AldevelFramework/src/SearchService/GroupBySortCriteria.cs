using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Used to determined how the values should be sorted in a matching group.
  /// </summary>
  [Serializable]
  public enum GroupBySortCriteria
  {
    /// <summary>
    /// Sort by field value relevance score.
    /// </summary>
    Score = 0,

    /// <summary>
    /// Sort by number of values that contributed to the group.
    /// </summary>
    Occurrences = 1,

    /// <summary>
    /// Sort alphabetically in ascending order.
    /// </summary>
    AlphaAscending = 2,

    /// <summary>
    /// Sort alphabetically in descending order.
    /// </summary>
    AlphaDescending = 3,

    /// <summary>
    /// Sort by computed field value in ascending order.
    /// </summary>
    ComputedFieldAscending = 4,

    /// <summary>
    /// Sort by computed field value in descending order.
    /// </summary>
    ComputedFieldDescending = 5,

    /// <summary>
    /// Sort by Chi-Square.
    /// </summary>
    ChiSquare = 6,

    /// <summary>
    /// Don't sort.
    /// </summary>
    NoSort = 7
  }
}
