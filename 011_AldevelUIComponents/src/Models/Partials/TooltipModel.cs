/*
 * Holds the visibility flag, CSS class and text used to render a tooltip.
 */
namespace Aldevel.UI.Components.Models.Partials
{
  public class TooltipModel : ITooltipModel
  {
    public bool IsVisible
    {
      get; set;
    }

    public string CssClass
    {
      get; set;
    }

    public string Text
    {
      get; set;
    }
  }
}
