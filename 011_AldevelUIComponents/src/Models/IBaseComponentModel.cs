using Sitecore.Mvc.Presentation;

namespace Aldevel.UI.Components.Models
{
  /// <summary>
  /// A component's rendering model as the host creates and initializes it.
  /// </summary>
  public interface IBaseComponentModel : IBaseComponentProperties, IComponentModel, IRenderingModel
  {
  }
}
