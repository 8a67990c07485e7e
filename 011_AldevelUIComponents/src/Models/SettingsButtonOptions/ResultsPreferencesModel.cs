/*
 * Model for the results preferences settings option; it adds only data source validation to the
 * shared base behavior.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public class ResultsPreferencesModel : ResultsPreferencesModel<ResultsPreferencesProperties>, IResultsPreferencesModel
  {

  }

  public class ResultsPreferencesModel<TResultsPreferencesProperties> : BaseModelWithProperties<TResultsPreferencesProperties>, IResultsPreferencesModel<TResultsPreferencesProperties>
    where TResultsPreferencesProperties : ResultsPreferencesProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Registered only after a successful property read.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
