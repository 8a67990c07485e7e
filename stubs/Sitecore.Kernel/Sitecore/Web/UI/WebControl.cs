// Stand-in for the host's Sitecore.Web.UI.WebControl: the base of the host's web controls, a plain ASP.NET web control here.
namespace Sitecore.Web.UI
{
    public abstract class WebControl : System.Web.UI.WebControls.WebControl
    {
    }
}
