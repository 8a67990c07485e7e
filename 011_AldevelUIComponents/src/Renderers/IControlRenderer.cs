/*
 * Renderer contract: Render returns HTML, and RenderContent writes content to an HtmlTextWriter.
 */
using System.Web;
using System.Web.UI;

namespace Aldevel.UI.Components.Renderers
{
  public interface IControlRenderer
  {
    #region Methods

    HtmlString Render();
    void RenderContent(HtmlTextWriter p_Writer);

    #endregion Methods
  }
}
