/*
 * Extends a rendering with the rendering item's unique ID and its properties.
 */
namespace Aldevel.Framework.Renderings
{
  public interface IRenderingWithUniqueId : IRendering
  {
    string RenderingItemUniqueId { get; }
    IRenderingProperties Properties { get; }
  }
}
