// Stand-in for the host's Sitecore.Web.UI.XmlControls.XmlControl: a shell control made from a layout file; its child controls are plain objects.
namespace Sitecore.Web.UI.XmlControls
{
    public class XmlControl : Sitecore.Web.UI.WebControl
    {
    }
}
