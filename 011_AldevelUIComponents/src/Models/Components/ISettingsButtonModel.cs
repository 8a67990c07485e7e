/*
 * Declares the settings button model twice: generic over SettingsButtonProperties or a subclass,
 * and closed over the base properties type.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface ISettingsButtonModel : ISettingsButtonModel<SettingsButtonProperties>
  {
  }

  public interface ISettingsButtonModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SettingsButtonProperties, new()
  {
  }
}
