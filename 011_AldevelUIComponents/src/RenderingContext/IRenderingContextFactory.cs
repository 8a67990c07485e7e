/*
 * Factory contract creating a rendering context from a rendering that carries a unique ID.
 */
using Aldevel.Framework.Renderings;

namespace Aldevel.UI.Components.RenderingContext
{
  public interface IRenderingContextFactory
  {
    #region Methods

    IRenderingContext CreateRenderingContext(IRenderingWithUniqueId p_Rendering);

    #endregion Methods
  }
}
