using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;

namespace Aldevel.UI.Components.ModelProperties
{
  /// <summary>
  /// Marks the properties of a component model: read from the rendering and written for the front-end script.
  /// </summary>
  public interface IModelProperties : IReadableModel, IWritableModel
  {
  }
}
