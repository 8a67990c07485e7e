// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Listview: a list of shell controls.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Listview : Control
    {
    }
}
