/*
 * Contract that builds an IRenderingParameters object from a given rendering.
 */
using Aldevel.Framework.Renderings;

namespace Aldevel.UI.Components.Helpers
{
  public interface IRenderingParametersFactory
  {
    #region Methods

    IRenderingParameters CreateRenderingParameters(IRendering p_Rendering);

    #endregion Methods
  }
}
