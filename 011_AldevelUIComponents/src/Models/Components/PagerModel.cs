/*
 * Pager model in generic and closed form. Once properties are initialized, it registers a
 * validator built from this model.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class PagerModel : PagerModel<PagerProperties>, IPagerModel { }

  public class PagerModel<TPagerProperties> : BaseModelWithProperties<TPagerProperties>, IPagerModel<TPagerProperties> where TPagerProperties : PagerProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
