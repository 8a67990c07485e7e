// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Scrollbox: a scrolling block of shell controls.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Scrollbox : Control
    {
    }
}
