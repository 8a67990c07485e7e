/*
 * Panel that calls the HideBackground extension on itself when constructed.
 */
using Aldevel.UI.Controls.Controls.Helpers;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls.BaseControls
{
  public class PageEditorPanel : Panel
  {
    public PageEditorPanel()
    {
      this.HideBackground();
    }
  }
}
