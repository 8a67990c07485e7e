/*
 * Model for the sort component. When its sort criterion is distance-based, it adds a disabled CSS
 * class and shows a tooltip saying distance resources need configuring.
 */
using Aldevel.UI.Components.ModelProperties.Sorts;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Models.Partials;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.Sorts
{
  public class SortModel : SortModel<SortProperties>, ISortModel
  {

  }

  public class SortModel<TSortProperties> : BaseModelWithProperties<TSortProperties>, ISortModel<TSortProperties>
    where TSortProperties : SortProperties, new()
  {
    public override string CssClass
    {
      // The extra class is appended only for a distance criterion; otherwise the class is just
      // AldevelSort.
      get { return "AldevelSort" + (Properties.SortCriteria.IsDistance ? " aldevel-distance-disabled" : ""); }
    }

    public ITooltipModel Tooltip
    {
      // A new tooltip is built on every read, and it is visible only in the same distance case
      // that disables the sort.
      get { return new TooltipModel { IsVisible = Properties.SortCriteria.IsDistance, CssClass = "aldevel-distance-disabled-tooltip", Text = "Disabled. Please configure the distance resources component."}; }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
