// Stand-in for the host's Sitecore.Web.UI.XmlControls.GenericControl: an HTML element of a shell layout.
namespace Sitecore.Web.UI.XmlControls
{
    public class GenericControl : Sitecore.Web.UI.HtmlControls.Control
    {
    }
}
