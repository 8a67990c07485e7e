/*
 * Tooltip display data: visibility, CSS class and text.
 */
namespace Aldevel.UI.Components.Models.Partials
{
  public interface ITooltipModel
  {
    #region Properties

    bool IsVisible { get; }
    string CssClass { get; }
    string Text { get; }

    #endregion Properties

  }
}
