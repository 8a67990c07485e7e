// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Border: a block that holds other shell controls.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Border : Control
    {
    }
}
