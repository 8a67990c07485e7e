using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Specifies the sorting for the searches.
  /// </summary>
  [Serializable]
  public enum SortByTypes
  {
    /// <summary>
    /// By relevancy, metric is the query result "weight".
    /// </summary>
    Relevancy = 0,

    /// <summary>
    /// By date in ascending order, metric is the modified date.
    /// </summary>
    DateAscending = 1,

    /// <summary>
    /// By date in descending order, metric is the modified date.
    /// </summary>
    DateDescending = 2,

    /// <summary>
    /// By field in ascending order, metric is the field value.
    /// </summary>
    FieldAscending = 3,

    /// <summary>
    /// By field in descending order, metric is the field value.
    /// </summary>
    FieldDescending = 4,

    /// <summary>
    /// By QRE that is valid only for this query.
    /// </summary>
    Qre = 5
  }
}
