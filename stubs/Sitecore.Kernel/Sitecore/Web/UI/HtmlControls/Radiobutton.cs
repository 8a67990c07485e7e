// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Radiobutton: a radio button, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Radiobutton : Control
    {
    }
}
