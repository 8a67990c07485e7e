/*
 * Renders an li element that carries the control's attributes, with all its child controls
 * rendered inside it.
 */
using System.Web.UI;
using Sitecore.Web.UI.HtmlControls;
using Control = Sitecore.Web.UI.HtmlControls.Control;

namespace Aldevel.SearchProvider.Applications.HtmlControls
{
  public class ListItem : Control
  {
    protected override void DoRender(HtmlTextWriter p_Output)
    {
      p_Output.Write("<li" + ControlAttributes + ">");
      RenderChildren(p_Output);
      p_Output.Write("</li>");
    }
  }
}
