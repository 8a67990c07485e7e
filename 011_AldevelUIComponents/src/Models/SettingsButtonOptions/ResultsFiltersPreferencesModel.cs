/*
 * Model for the results filters preferences settings option; it relies fully on base
 * initialization and adds just the data source validator.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public class ResultsFiltersPreferencesModel : ResultsFiltersPreferencesModel<ResultsFiltersPreferencesProperties>, IResultsFiltersPreferencesModel
  {

  }

  public class ResultsFiltersPreferencesModel<TResultsFiltersPreferencesProperties> : BaseModelWithProperties<TResultsFiltersPreferencesProperties>, IResultsFiltersPreferencesModel<TResultsFiltersPreferencesProperties>
    where TResultsFiltersPreferencesProperties : ResultsFiltersPreferencesProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Runs only when property initialization did not throw.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
