// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Control: a shell control, a plain web control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Control : System.Web.UI.WebControls.WebControl
    {
    }
}
