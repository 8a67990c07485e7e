// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Panel: a shell container control.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Panel : Control
    {
        public string Margin { get { return Style["margin"]; } set { Style["margin"] = value; } }
    }
}
