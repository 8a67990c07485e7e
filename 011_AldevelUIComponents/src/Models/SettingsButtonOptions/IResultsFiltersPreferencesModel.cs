/*
 * The results filters preferences model combines typed and raw properties with the base component
 * model, typing its properties by ResultsFiltersPreferencesProperties or any newable subclass.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public interface IResultsFiltersPreferencesModel : IResultsFiltersPreferencesModel<ResultsFiltersPreferencesProperties>
  {
  }

  public interface IResultsFiltersPreferencesModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultsFiltersPreferencesProperties, new()
  {
  }
}
