/*
 * The results preferences model is generic over T, a ResultsPreferencesProperties subtype, and the
 * plain interface closes it over ResultsPreferencesProperties.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public interface IResultsPreferencesModel : IResultsPreferencesModel<ResultsPreferencesProperties>
  {
  }

  public interface IResultsPreferencesModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultsPreferencesProperties, new()
  {
  }
}
