using System;

namespace Aldevel.Framework.SearchService
{
  /// <summary>
  /// Sorts the returned results by date
  /// </summary>
  [Serializable]
  public class DateSortBy : AbstractSortBy
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DateSortBy"/> class.
    /// </summary>
    /// <param name="p_Ascending">if set to <c>true</c> [p_ ascending].</param>
    public DateSortBy(bool p_Ascending) { SortType = p_Ascending ? SortByTypes.DateAscending : SortByTypes.DateDescending; }
  }
}
