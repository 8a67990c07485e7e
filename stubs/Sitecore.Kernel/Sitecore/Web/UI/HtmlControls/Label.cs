// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Label: a text label, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Label : Control
    {
        public string For { get; set; }
    }
}
