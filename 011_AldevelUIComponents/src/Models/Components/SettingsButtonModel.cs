/*
 * Settings button model whose generic base only binds the properties type and adds no validators
 * or overrides.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public class SettingsButtonModel : SettingsButtonModel<SettingsButtonProperties>, ISettingsButtonModel {}

  public class SettingsButtonModel<TSettingsButtonProperties> : BaseModelWithProperties<TSettingsButtonProperties>, ISettingsButtonModel<TSettingsButtonProperties> where TSettingsButtonProperties : SettingsButtonProperties, new() {}
}
