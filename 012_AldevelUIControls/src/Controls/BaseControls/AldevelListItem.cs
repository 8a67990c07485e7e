namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// Implementation of <see cref="IListItem"/>.
  /// </summary>
  public class AldevelListItem : IListItem
  {
    /// <summary>
    /// This is a plain property bag with no checks, so either property may be null.
    /// </summary>
    public string Header { get; set; }
    public string Value { get; set; }
  }
}
