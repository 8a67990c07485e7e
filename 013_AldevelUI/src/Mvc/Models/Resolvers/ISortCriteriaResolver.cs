using System;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Contract for building and checking the sort criteria of a search component.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISortCriteriaResolver
  {
    /// <summary>
    /// Builds the sort criteria with the fields added in the XML source field, and add default sort if necessary.
    /// </summary>
    /// <returns>The sort criteria resulting of the sort fields mapping with the criteria fields, and the added default sort criteria.</returns>
    string BuildSortCriteria();

    /// <summary>
    /// Problems found are added to the given report instead of being thrown.
    /// </summary>
    void ValidateSort(ErrorReport p_Report);
  }
}
