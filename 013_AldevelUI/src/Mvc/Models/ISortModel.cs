using System;

namespace Aldevel.UI.Mvc.Models
{
  /// <summary>
  /// Contract for one sort option, which can switch its direction when ToggleDirection is set.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISortModel : IBaseModel
  {
    string SortId { get; }

    string Criteria { get; }

    SortDirection Direction { get; }

    /// <summary>
    /// Gets the field.
    /// </summary>
    string Field { get; }

    /// <summary>
    /// Returns the inverted SortDirection value of the the Direction field
    /// </summary>
    SortDirection InvertedSortDirection { get; }

    string Title { get; }

    bool ToggleDirection { get; }

    /// <summary>
    /// Settable, unlike the other members, so the sort type can be changed after the model is
    /// created.
    /// </summary>
    SortType Type { get; set; }
  }
}
