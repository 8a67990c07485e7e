/*
 * Model for the advanced search settings option; it adds only the data source validation to the
 * base initialization.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
    public class AdvancedSearchModel : AdvancedSearchModel<AdvancedSearchProperties>, IAdvancedSearchModel
  {

  }

  public class AdvancedSearchModel<TAdvancedSearchProperties> : BaseModelWithProperties<TAdvancedSearchProperties>, IAdvancedSearchModel<TAdvancedSearchProperties>
    where TAdvancedSearchProperties : AdvancedSearchProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Registered after properties load successfully, so a model that failed to initialize never
      // gets this validator.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
