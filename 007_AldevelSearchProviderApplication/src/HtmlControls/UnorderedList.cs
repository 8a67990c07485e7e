/*
 * Renders a ul element that carries the control's attributes, with all its child controls rendered
 * inside it, such as list items.
 */
using System.Web.UI;
using Sitecore.Web.UI.HtmlControls;
using Control = Sitecore.Web.UI.HtmlControls.Control;

namespace Aldevel.SearchProvider.Applications.HtmlControls
{
  public class UnorderedList : Control
  {
    protected override void DoRender(HtmlTextWriter p_Output)
    {
      p_Output.Write("<ul" + ControlAttributes + ">");
      RenderChildren(p_Output);
      p_Output.Write("</ul>");
    }
  }
}
