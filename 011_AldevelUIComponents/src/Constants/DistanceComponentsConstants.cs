/*
 * CSS class names and tooltip text used to mark distance features as disabled when the distance
 * resources component is not configured.
 */
namespace Aldevel.UI.Components.Constants
{
  public static class DistanceComponentsConstants
  {
    #region Constants

    public const string DISTANCE_DISABLED_CSS_CLASS = "aldevel-distance-disabled";
    public const string DISTANCE_DISTANCE_TOOLTIP_CSS_CLASS = "aldevel-distance-disabled-tooltip";
    public const string DISTANCE_DISABLED_TOOLTIP_TEXT = "Disabled. Please configure the distance resources component.";

    #endregion Constants
  }
}
