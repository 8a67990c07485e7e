// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Space: an empty block of a given width and height between shell controls.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Space : Control
    {
        public Space(string width, string height)
        {
            Style.Add("display", "inline-block");
            Style.Add("width", width);
            Style.Add("height", height);
        }
    }
}
