/*
 * Contract for model properties that set further values from a rendering context.
 */
using Aldevel.UI.Components.RenderingContext;

namespace Aldevel.UI.Components.ModelProperties
{
  public interface IContextualModelProperties
  {
    #region Methods

    void SetContextualProperties(IRenderingContext p_RenderingContext);

    #endregion Methods
  }
}
