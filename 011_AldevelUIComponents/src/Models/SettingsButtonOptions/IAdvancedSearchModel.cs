/*
 * The advanced search model combines typed properties, raw properties and the base rendering
 * model, with AdvancedSearchProperties as the closed type.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public interface IAdvancedSearchModel : IAdvancedSearchModel<AdvancedSearchProperties>
  {
  }

  public interface IAdvancedSearchModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : AdvancedSearchProperties, new()
  {
  }
}
