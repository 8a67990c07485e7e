namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// An interface that models a select list item.
  /// </summary>
  public interface IListItem
  {
    /// <summary>
    /// Gets or sets a value indicating the header to use to display this list item.
    /// </summary>
    string Header { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the value associated with this list item.
    /// </summary>
    string Value { get; set; }
  }
}
