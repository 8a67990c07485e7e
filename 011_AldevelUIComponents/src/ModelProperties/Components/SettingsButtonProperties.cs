/*
 * An empty settings-button model implementing the three model interfaces, with no bound
 * properties.
 */
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Components
{
  public class SettingsButtonProperties : IModelProperties, IReadableModel, IWritableModel
  {
  }
}
