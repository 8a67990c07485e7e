// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Combobox: a drop-down list of ListItem controls, a plain shell control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Combobox : Control
    {
    }
}
