/*
 * Model for the tab component; it only adds data source validation to base initialization.
 */
using Aldevel.UI.Components.ModelProperties.Tabs;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.Tabs
{
  public class TabModel : TabModel<TabProperties>, ITabModel
  {

  }

  public class TabModel<TTabProperties> : BaseModelWithProperties<TTabProperties>, ITabModel<TTabProperties>
    where TTabProperties : TabProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Registered only after a successful property read.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
