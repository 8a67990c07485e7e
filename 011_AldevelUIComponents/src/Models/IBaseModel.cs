/*
 * Model contract combining Sitecore's rendering model with the component model, exposing its bound
 * rendering and ID.
 */
using Aldevel.Framework.Renderings;
using Sitecore.Mvc.Presentation;

namespace Aldevel.UI.Components.Models
{
  public interface IBaseModel : IRenderingModel, IComponentModel
  {
    IRendering BoundRendering { get; }
    string Id { get; }
  }
}
